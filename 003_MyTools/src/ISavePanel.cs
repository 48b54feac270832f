/*
 * Sets up one save slot panel and exposes its save and load callbacks.
 */
using System;

public interface ISavePanel
{
    void Initialize(SaveLoad saveLoad, string index, bool confirm, bool existData, string key_lv, string key_progress);
    Action onSave { get; set; }
    Action onLoad { get; set; }
}
