/*
 * Loads a fixed list of UI packages through CacheManager and reports completion through one
 * callback. In synced mode each package is added with no callback, and the source is then marked
 * loaded and the callback runs at once. Otherwise each package gets PackageLoadCallback, which
 * counts arrivals and finishes once the count reaches the package total. RemovePackage releases
 * the same list.
 */
using FairyGUI;
using Assets.Script.Common;
using GameLib;

class BaseUISource : IUISource
{
    public string fileName
    {
        get;
        set;
    }

    private bool _loaded;
    public bool loaded
    {
        get { return this._loaded; }
    }

    private bool _synced;
    private string[] _packages;
    private UILoadCallback _callback;
    private int _packageLoadedCount;

    public BaseUISource(bool synced, params string[] packages)
    {
        this._synced = synced;
        // The array is kept as given and used by both Load and RemovePackage, so the same names
        // are added and later removed.
        this._packages = packages;

    }

    public void Load(UILoadCallback callback)
    {
        this._loaded = false;
        this._callback = callback;
        this._packageLoadedCount = 0;
        if (this._synced)
        {
            for (var i = 0; i < this._packages.Length; i++)
            {
                CacheManager.AddPackage(this._packages[i], null);

            }

            this._loaded = true;
            this._callback();
        }
        else
        {
            for (var i = 0; i < this._packages.Length; i++)
            {
                CacheManager.AddPackage(this._packages[i], this.PackageLoadCallback);

            }
        }
    }

    private void PackageLoadCallback(UnityEngine.Object asset)
    {
        this._packageLoadedCount += 1;
        // Example: with two packages, the first arrival makes the count 1 and nothing happens, and
        // the second makes it 2 and completes. Load resets the count, so a reload starts from
        // zero.
        if (this._packageLoadedCount >= this._packages.Length)
        {
            this._loaded = true;
            this._callback();
        }
    }

    public void RemovePackage()
    {
        for (var i = 0; i < this._packages.Length; i++)
        {
            CacheManager.RemovePackage(this._packages[i]);

        }

    }

}
