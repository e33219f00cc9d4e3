/*
 * Deactivates @object when a touch ends over it; each finished touch is raycast from the main
 * camera.
 */
using System;
using UnityEngine;

[Serializable]
public class TocaObjeto : MonoBehaviour
{
    public GameObject @object;

    public virtual void Update()
    {
        foreach (var touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended)
            {
                var ray = Camera.main.ScreenPointToRay(touch.position);
                var hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit))
                {
                    // Only the collider's own GameObject matches, so a hit on a child collider
                    // does not count.
                    if (hit.collider.gameObject == @object)
                    {
                        print("The ray hit the thingy!");
                        @object.SetActive(false);
                    }
                }
            }
        }
    }
}
