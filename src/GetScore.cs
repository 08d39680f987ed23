using UnityEngine;
using UnityEngine.UI;

public class GetScore : MonoBehaviour
{
    private void Awake()
    {
        // The score is shown and then cleared, so the next run starts again from zero.
        GetComponent<Text>().text = ScoreKeeper.GetPlayerScore().ToString();
        ScoreKeeper.SetPlayerScore(0);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
