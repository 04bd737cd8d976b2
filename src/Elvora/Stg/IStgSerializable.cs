namespace Elvora.Stg
{
    /// <summary>A part that writes itself into a settings-tree node and reads itself back.</summary>
    public interface IStgSerializable
    {
        void SaveToStg(StgNode node);

        void LoadFromStg(StgNode node);
    }
}
