/*
 * Holds the round's score counters and defect markers and turns touches into game state. Update
 * polls the two-button lift and lower pairs and sets CoreGame's flags. CoreGame in turn calls the
 * InstanciaDefeito overloads and the lift toggles. Tools report their hits here: correct hits hide
 * the hit marker and advance the wheel-change steps, errors are counted, and AtualizarPontos folds
 * everything into ScoreKeeper.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine;

public class GameControler : MonoBehaviour
{

    int errors = 0;
    int seconds = 0;
    int completeParts=0;

    public GameObject lift;
    public GameObject lower;
    public GameObject carro;
    public List<GameObject> defeitos;
    public GameObject canvasTimer;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //valida se o lift pode subir o carro
        if (lift.transform.GetChild(0).GetComponent<LiftsBehaviour>().pressed && lift.transform.GetChild(1).GetComponent<LiftsBehaviour>().pressed)
        {
            // Both buttons must be held at once, and the flag stays true after release because
            // nothing here clears it.
            FindObjectOfType<CoreGame>().liftLifted = true;
        }
        if (lower.transform.GetChild(0).GetComponent<LiftsBehaviour>().pressed && lower.transform.GetChild(1).GetComponent<LiftsBehaviour>().pressed)
        {
            FindObjectOfType<CoreGame>().liftLowered = true;
            
        }
        if (FindObjectOfType<CoreGame>().liftLifted)
        {
            canvasTimer.SetActive(true);
            
        }
        
    }

    public void ErrorHit()
    {
        errors++;
    }

    public void AtualizarPontos()
    {
        // Seconds since the lift rose, read from the timer's DateTime.
        seconds = FindObjectOfType<Timer>().dataAux.Second;
        int roundScore = FindObjectOfType<ScoreCalc>().Calculate(seconds,errors, completeParts);
        ScoreKeeper.SetPlayerScore(ScoreKeeper.GetPlayerScore() + roundScore);

        // Uses <=, so a tie also rewrites the record.
        if (ScoreKeeper.GetRecord() <= ScoreKeeper.GetPlayerScore())
        {
            ScoreKeeper.SetRecord(ScoreKeeper.GetPlayerScore());
        }
    }

    

    public IEnumerator CorrectHitComDelay(string ferramentaUsada, GameObject lugarAcertado)
    {
        // The short wait lets the destroyed tool disappear before the clone checks below, so
        // finding a clone means another copy of that tool is still out.
        yield return new WaitForSeconds(.01f);
        CorrectHit(ferramentaUsada, lugarAcertado);
    }

    public void CorrectHit(string ferramentaUsada, GameObject lugarAcertado)
    {

        completeParts = completeParts + 1;

        lugarAcertado.SetActive(false);
        // A wheel takes three hits sharing the last character of the marker name. The first wrench
        // hit marks segundohit, shows the wheel marker and hides the car's wheel. The wheel hit
        // shows the wrench marker again and restores the wheel. The second wrench hit matches no
        // branch, so that marker stays off.
        if (lugarAcertado.name.Contains("Chave") && lugarAcertado.GetComponent<ChaveController>().segundohit==false)
        {

            lugarAcertado.GetComponent<ChaveController>().segundohit=true;

            String index = lugarAcertado.name.Substring(lugarAcertado.name.Length - 1);
            Debug.Log(index);

            defeitos.Find(x => x.name.Contains("Roda") && x.name.Contains(index)).SetActive(true);
            foreach(Transform childRoda in carro.transform)
            {
                if (childRoda.gameObject.name.Contains(index))
                {
                    childRoda.gameObject.SetActive(false);
                }
            }
        }
        else if (lugarAcertado.name.Contains("Roda"))
        {
            String index = lugarAcertado.name.Substring(lugarAcertado.name.Length - 1);
            defeitos.Find(x => x.name.Contains("Chave") && x.name.Contains(index)).SetActive(true);
            foreach (Transform childRoda in carro.transform)
            {
                if (childRoda.gameObject.name.Contains(index))
                {
                    childRoda.gameObject.SetActive(true);
                }
            }
        }
        else if (lugarAcertado.name.Contains("Bico"))
        {
            // If another copy of the same tool is still in the scene, the marker comes back on, so
            // it stays until the last copy is used.
            if (GameObject.Find("bico(Clone)") != null)
            {
                Debug.Log(GameObject.Find("bico(Clone)"));
                lugarAcertado.SetActive(true);
            }
        }
        else if (lugarAcertado.name.Contains("Aerofolio"))
        {
            if (GameObject.Find("aerofolio(Clone)") != null)
            {
                Debug.Log("TEM SIM PORRA");
                lugarAcertado.SetActive(true);
            }
        }
        else if (lugarAcertado.name.Contains("Gasolina"))
        {
            if (GameObject.Find("gasolina(Clone)") != null)
            {
                Debug.Log("TEM SIM PORRA");
                lugarAcertado.SetActive(true);
            }
        }
    }

    public void InstanciaDefeito(string tipo, int indexCreated)
    {
        if (tipo == "Chave")
        {
            // Picks the first marker whose name holds both the type and the digit; for example,
            // index 3 finds a Chave marker containing 3.
            GameObject e = defeitos.Find(x => x.name.Contains("Chave") && x.name.Contains(indexCreated.ToString()));
            e.SetActive(true);
        }
        else if (tipo == "Roda")
        {
            GameObject e = defeitos.Find(x => x.name.Contains("Roda") && x.name.Contains(indexCreated.ToString()));
            e.SetActive(true);
        }
    }

    public void InstanciaDefeito(string tipo)
    {
        GameObject x = null;

        if (tipo == "Extintor")
        {
            List<GameObject> extintoresDisponiveis = defeitos.FindAll(delegate (GameObject obj) { return obj.name.Contains("Extintor"); });
            System.Random numeroAleatorio = new System.Random();
            // Draws random extinguisher markers until an inactive one turns up, so there must be
            // at least as many extinguisher markers as extinguishers dealt, or the loop never
            // ends.
            while (x == null)
            {
                int aux = numeroAleatorio.Next() % extintoresDisponiveis.Count;
                if (!extintoresDisponiveis[aux].activeSelf)
                {
                    x = extintoresDisponiveis[aux];
                }
            }
            x.SetActive(true);
        }
        else
        {
            Debug.Log(tipo);
            x = defeitos.Find(e => e.name.Contains(tipo));
            x.SetActive(true);
        }
    }

    public void AtivarLifts()
    {
        lift.SetActive(true);
    }

    public void DesativarLifts()
    {
        lift.SetActive(false);
    }

    public void AtivarLower()
    {
        lower.SetActive(true);
    }
    public void DesativarLower()
    {
        lower.SetActive(false);
    }

}
