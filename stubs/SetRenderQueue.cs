// Stand-in for the SetRenderQueue render-order helper: the type only, since nothing is drawn here.
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
}
