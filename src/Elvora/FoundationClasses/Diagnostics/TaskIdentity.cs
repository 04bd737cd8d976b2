namespace Elvora.FoundationClasses.Diagnostics
{
    /// <summary>The task a log record comes from; shown as the record's source.</summary>
    public class TaskIdentity
    {
        private readonly string name;

        public TaskIdentity(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }
}
