/*
 * Dialog contract in which Initialize sets the message and AddButton adds a labelled button with
 * an optional action that can close the dialog.
 */
using UnityEngine;
using System;
using UnityEngine.AddressableAssets;
namespace MyTools.Confirmation
{
    public interface IConfirmationWindow
    {
        void Initialize(string mainDialog = "OK?");
        void AddButton(string dialog = "---", Action action = null, bool selfDestroy = true, string buttonAddress = "ConfirmationButton");
    }
}
