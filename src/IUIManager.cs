/*
 * Contract for UI managers that expose parameterless Init, Show and Hide methods.
 */
using UnityEngine;

public interface IUIManager
{
    void Init();
    void Show();
    void Hide();
}
