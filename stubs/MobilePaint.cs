// Stand-in for the MobilePaint paint asset: the nail's texture becomes the painter's UITexture.
using UnityEngine;

namespace unitycoder_MobilePaint
{
    public class MobilePaint : MonoBehaviour
    {
        public void AssignNailTexture(Texture texture)
        {
            GetComponent<UITexture>().mainTexture = texture;
        }
    }
}
