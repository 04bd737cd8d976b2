/*
 * A ModuleBase rule with name, expression, message and priority fields; no field is set here, the
 * string accessors return null and RulePriority returns 0.
 */
using Data.Modules;

namespace Data.Rules
{
	internal class RuleRecord : ModuleBase
	{
		private string ruleName;

		private string ruleExpression;

		private string ruleMessage;

		private int rulePriority;

		public string RuleName()
		{
			return null;
		}

		public string RuleExpression()
		{
			return null;
		}

		public string RuleMessage()
		{
			return null;
		}

		public int RulePriority()
		{
			return 0;
		}
	}
}
