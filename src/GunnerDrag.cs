/*
 * Turns the gunner group about the Y axis as the pointer drags sideways, and copies that rotation
 * onto the gun group.
 */
using UnityEngine;

public class GunnerDrag : MonoBehaviour
{
    public Transform gunerGroup;
    public Transform gunGroup;
    
    
    void OnDrag(Vector2 delta)
    {
        gunerGroup.localRotation = Quaternion.Euler(0f, -0.5f*delta.x, 0f) * gunerGroup.localRotation;
        
        gunGroup.localRotation = gunerGroup.localRotation;
    }
}
