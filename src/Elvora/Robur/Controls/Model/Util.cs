namespace Elvora.Robur.Controls.Model
{
    public static class Util
    {
        /// <summary>The model item's description, or null for an item that has none.</summary>
        public static ModelMetaData GetMetaData(object model)
        {
            return model as ModelMetaData;
        }
    }
}
