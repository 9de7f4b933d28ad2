/*
 * Each trigger entry by an object tagged attacker takes 5 from the shared GLOBAL.cpuHealth, but
 * only while it is above zero.
 */
using UnityEngine;

using System.Collections.Generic;

public class Health : MonoBehaviour
{
    static Dictionary<string, int> ak;

    void OnTriggerEnter(Collider obj)
    {
        switch(obj.gameObject.tag)
        {
            case "attacker":
                if (GLOBAL.cpuHealth > 0)
                {
                    GLOBAL.cpuHealth -= 5;
                }
                
                break;
        }
    }
}
