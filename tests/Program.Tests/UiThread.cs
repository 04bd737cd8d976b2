using System;
using System.Threading;

namespace Program.Tests
{
    internal static class UiThread
    {
        /// <summary>Polls until the value appears or ten seconds pass.</summary>
        public static T WaitFor<T>(Func<T> probe) where T : class
        {
            for (int i = 0; i < 200; i++)
            {
                T value = probe();
                if (value != null)
                {
                    return value;
                }

                Thread.Sleep(50);
            }

            return null;
        }
    }
}
