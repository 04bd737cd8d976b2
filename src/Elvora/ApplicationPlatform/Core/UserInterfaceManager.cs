namespace Elvora.ApplicationPlatform.Core
{
    /// <summary>The platform's user-interface side: the bag of objects kept for the session.</summary>
    public class UserInterfaceManager
    {
        private readonly SaveBag saveBag = new SaveBag();

        public SaveBag SaveBag
        {
            get { return saveBag; }
        }
    }
}
