using System;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Counts whole seconds while the car is lifted and shows them as mm:ss.
/// </summary>
public class Timer : MonoBehaviour
{
    double tempopassado = 0;
    Text tempotext;
    public DateTime dataAux;

    // Start is called before the first frame update
    void Start()
    {
        tempotext = GetComponent<Text>();
        dataAux = new DateTime(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        if (FindObjectOfType<CoreGame>().liftLifted)
        {
            tempopassado = tempopassado + Time.deltaTime;

            // The leftover is dropped on reset, so each counted second runs a little past one real
            // second.
            if (tempopassado > 1)
            {
                dataAux = dataAux.AddSeconds(1);
                tempopassado = 0;
            }

            string data = dataAux.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);

            // Characters 3–7 of HH:mm:ss are mm:ss.
            tempotext.text = data.Substring(3, 5);
        }
    }
}
