namespace Elvora.Robur.Controls.Model
{
    /// <summary>The model item picked in the model editor, or null.</summary>
    public class ModelPickInfo
    {
        public object Model { get; set; }
    }
}
