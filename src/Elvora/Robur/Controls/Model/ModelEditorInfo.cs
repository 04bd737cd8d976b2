namespace Elvora.Robur.Controls.Model
{
    /// <summary>What the model editor works on: the item picked in it.</summary>
    public class ModelEditorInfo
    {
        private readonly ModelPickInfo pickInfo = new ModelPickInfo();

        public ModelPickInfo PickInfo
        {
            get { return pickInfo; }
        }
    }
}
