namespace Elvora.Robur.Controls.Model
{
    /// <summary>A model item's description: the compartment (file) it is kept in.</summary>
    public class ModelMetaData
    {
        public string Compartment { get; set; }
    }
}
