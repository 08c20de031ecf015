/*
 * Waits for the attached particle system to finish, then removes the object. Every half second it
 * checks whether the system and its children are still alive. Once they are not, it either
 * deactivates or destroys the object, depending on OnlyDeactivate.
 */
using System;
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    private void OnEnable()
    {
        // Starting here rather than in Start means the check runs again each time a deactivated
        // object is enabled.
        StartCoroutine("CheckIfAlive");
    }

    private IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!this.particleSystem.IsAlive(true))
            {
                if (this.OnlyDeactivate)
                {
                    this.gameObject.SetActive(false);
                }
                else
                {
                    UnityEngine.Object.Destroy(base.gameObject);
                }
                break;
            }
        }
    }
}
