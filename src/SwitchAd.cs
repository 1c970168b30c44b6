/*
 * Each time an instance is enabled it shows the next material, cycling indexes 0 to 5 through a
 * counter shared by all instances.
 */
using UnityEngine;
public class SwitchAd : MonoBehaviour
{
    public MeshRenderer Renderer;
    public Material[] Materials;
    
    private static int id = 0;

    private static void Next()
    {
        id++;
        if(id > 5)
        {
            id = 0;
        }     
    }

    private void OnEnable()
    {
        Renderer.sharedMaterial = Materials[id];   
        Next();
    }
}
