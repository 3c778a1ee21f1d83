/*
 * Copies the chosen sorting order onto the assigned renderer whenever enabled, also in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderOrder : MonoBehaviour
{
    public Renderer render;
    public int order;

    void OnEnable()
    {
        if (render != null) render.sortingOrder = order;
    }
}
