/*
 * Before each camera renders the object, gives the material the root's position in that camera's
 * view space and a world scale.
 */
using UnityEngine;

public class ParticleMirror : MonoBehaviour
{
    public bool isUseParentScale = false;

    void OnWillRenderObject()
    {
        GetComponent<Renderer>().material.SetVector("_Position", Camera.current.worldToCameraMatrix.MultiplyPoint(this.transform.root.position));
        GetComponent<Renderer>().material.SetVector("_Scale",isUseParentScale ? this.transform.parent.lossyScale : this.transform.lossyScale);
    }
}
