using UnityEngine;

/// <summary>
/// Applies the track's render order to its renderers.
/// </summary>
public class RenderSettingLoader : MonoBehaviour {
    public RenderOrder[] renderOrders;

    public void UpdateRenderSetting () {
        foreach(RenderOrder renderOrder in renderOrders) {
            renderOrder.render.sortingOrder = renderOrder.order;
        }
    }
}
