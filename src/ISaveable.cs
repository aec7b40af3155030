/*
 * An object that turns its state into PersistData and back, keyed by SaveId.
 */
using UnityEngine;

public interface ISaveable
{
    string SaveId { get; }
    PersistData Save();
    void Load(PersistData data);
}
