/*
 * Something that reloads its state from a dictionary of values keyed by string.
 */
using System.Collections.Generic;

public interface IReloadData
{
    void ReloadData(Dictionary<string, object> data);
}
