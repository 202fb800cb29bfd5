/*
 * Applies a sorting layer name and order to every Renderer on its GameObject. This happens on load
 * through Awake and after each inspector edit through OnValidate, and ExecuteInEditMode lets it
 * run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode, RequireComponent(typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
    [SerializeField, SortingLayerAttribute]
    private string layerName = "Default";

    [SerializeField]
    private int orderInLayer;

    private Renderer _renderer;

    private void Awake()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    private void OnValidate()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName
    {
        get { return layerName; }
        set
        {
            layerName = value;

            // Every Renderer on this GameObject is updated, not only the one that RequireComponent
            // guarantees.
            var renderers = GetComponents<Renderer>();
            foreach (var renderer in renderers)
            {
                renderer.sortingLayerName = layerName;
            }
        }
    }

    public int OrderInLayer
    {
        get { return orderInLayer; }
        set
        {
            orderInLayer = value;

            var renderers = GetComponents<Renderer>();
            foreach (var renderer in renderers)
            {
                renderer.sortingOrder = orderInLayer;
            }
        }
    }
}

/// <summary>
/// Empty marker attribute placed on layerName; it carries no data of its own.
/// </summary>
class SortingLayerAttribute : PropertyAttribute { }
