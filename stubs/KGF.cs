// Stand-in for the KGF map system: the minimap's target and its icons' visibility.
using UnityEngine;

public class KGFMapSystem : MonoBehaviour
{
    public GameObject target;
    public void SetTarget(GameObject target) => this.target = target;
}

public class KGFMapIcon : MonoBehaviour
{
    public bool visible = true;
    public void SetVisibility(bool visible) => this.visible = visible;
}
