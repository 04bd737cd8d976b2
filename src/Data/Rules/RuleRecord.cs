using Data.Modules;
using System.Runtime.CompilerServices;

namespace Data.Rules
{
	internal class RuleRecord : ModuleBase
	{
		private string ruleName;

		private string ruleExpression;

		private string ruleMessage;

		private int rulePriority;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RuleName()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RuleExpression()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string RuleMessage()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int RulePriority()
		{
			return 0;
		}
	}
}
