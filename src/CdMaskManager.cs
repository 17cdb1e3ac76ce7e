/*
 * MonoBehaviour holding one public integer count and a parameterless GetChild method.
 */
using UnityEngine;

public class CdMaskManager: MonoBehaviour
{
    public int count;

    public void GetChild()
    {
       
    }

    
}
