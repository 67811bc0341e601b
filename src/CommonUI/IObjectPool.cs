using FairyGUI;

namespace CommonUI
{
    // Where pooled nodes come from and go back to.
    public interface IObjectPool
    {
        GObject GetFromPool(string url);
        void ReturnToPool(GObject obj);
    }
}
