/*
 * Scrolls the renderer's main texture sideways by speed texture widths per second, and puts the
 * starting offset back when disabled. Start also sets two named particle systems' sorting order to
 * 50 and plays them.
 */
using UnityEngine;

public class bgScrollling : MonoBehaviour {

    public float speed;

    private Vector2 savedOffset;

    void Start()
    {
        savedOffset = GetComponent<Renderer>().sharedMaterial.GetTextureOffset("_MainTex");
        GameObject.Find("collision").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
        GameObject.Find("collision").GetComponent<ParticleSystem>().Play();
        GameObject.Find("partical1").GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = 50;
        GameObject.Find("partical1").GetComponent<ParticleSystem>().Play();
    }

    void Update()
    {
        // Repeat wraps the offset into [0, 1): at time 12.5 and speed 0.1 the product is 1.25,
        // giving 0.25.
        float x = Mathf.Repeat(Time.time * speed, 1);
        Debug.Log("X1 :"+x);
        Vector2 offset = new Vector2(x, 0);
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", offset);
    }

    void OnDisable()
    {
        // The shared material is changed, not a copy, so the saved offset is written back to it
        // here.
        GetComponent<Renderer>().sharedMaterial.SetTextureOffset("_MainTex", savedOffset);
    }
}
