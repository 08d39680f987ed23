/*
 * Shows the stored best score as text when the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetRecord : MonoBehaviour
{
    private void Awake()
    {
        GetComponent<Text>().text = ScoreKeeper.GetRecord().ToString();
    }
}
