/*
 * Spawns tools at a corner's child slots in order; the nth tool uses child n, so the corner needs
 * one child per tool it receives.
 */
using UnityEngine;

public class CornerControl : MonoBehaviour
{
    public int itensNoCorner = 0;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void AdicionaNoCorner(GameObject ferramenta)
    {
        GameObject.Instantiate(ferramenta, transform.GetChild(itensNoCorner).transform.position, Quaternion.identity);
        itensNoCorner = itensNoCorner + 1;
    }
}
