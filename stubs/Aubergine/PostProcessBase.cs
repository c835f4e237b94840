// Stand-in for Aubergine's post-process base class, written for this project: the effect's shader
// and a material made from it.
using UnityEngine;

namespace Aubergine
{
    public abstract class PostProcessBase : MonoBehaviour
    {
        public Shader shader;
        Material mat;

        protected Material material { get { return mat ?? (mat = new Material(shader)); } }
    }
}
