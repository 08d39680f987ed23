/*
 * Runs one car's service round. When the car reaches its trigger, CarArrived draws random tools,
 * spreads them over the four corners, turns on matching defect markers, shows the lift buttons and
 * stores the next wave number. After that, Update reacts each frame to flags that GameControler
 * sets. While the car is lifted, Update ends the run after 20 timer seconds. Once no tool objects
 * remain, it shows the lower buttons, and pressing them scores the round and reloads the Game
 * scene.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CoreGame : MonoBehaviour
{

    public List<GameObject> ferramentas = new List<GameObject>();
    public GameObject roda;
    public GameObject chave;
    public GameObject extintor;
    public GameObject gasolina;
    public GameObject bico;
    public GameObject aerofolio;
    public GameObject[] corners;
    public bool liftLowered = false;
    public bool liftLifted = false;
    bool carStoped;
    public int wave = 1;

    void Start()
    {
        // Wave lives in ScoreKeeper so it survives the reload of the Game scene between cars.
        wave = ScoreKeeper.getWave();
    }

    // Update is called once per frame
    void Update()
    {
        if (carStoped)
        {
            if (liftLifted)
            {
                FindObjectOfType<GameControler>().DesativarLifts();
                // Out of time: the round is still scored, the wave resets to 1 for the next run,
                // and the record screen loads.
                if (FindObjectOfType<Timer>().dataAux.Second >= 20)
                {
                    FindObjectOfType<GameControler>().AtualizarPontos();
                    ScoreKeeper.setWave(1);
                    SceneManager.LoadScene("RecordScreen");
                }
                    
            }
            // CarArrived already stored wave + 1, so the reloaded scene starts the next wave.
            if (liftLowered)
            {
                FindObjectOfType<GameControler>().DesativarLower();
                FindObjectOfType<GameControler>().AtualizarPontos();
                SceneManager.LoadScene("Game");
                liftLowered = false;
            }
            if (ChecaVitoria())
            {
                FindObjectOfType<GameControler>().AtivarLower();
            }
        }
    }

    public void CarArrived()
    {
        NextCar(wave);
        ScoreKeeper.setWave(wave + 1);
        carStoped = true;
    }

    bool ChecaVitoria()
    {
        // FindWithTag only returns active objects, so the round counts as done once every tool of
        // all six tags has been used and destroyed.
        GameObject rodaCheck = GameObject.FindWithTag("roda");
        GameObject chaveCheck = GameObject.FindWithTag("chave");
        GameObject aerofolioCheck = GameObject.FindWithTag("aerofolio");
        GameObject bicoCheck = GameObject.FindWithTag("bico");
        GameObject extintorCheck = GameObject.FindWithTag("extintor");
        GameObject gasolinaCheck = GameObject.FindWithTag("gasolina");

        if (rodaCheck == null && chaveCheck == null && aerofolioCheck == null
            && bicoCheck == null && extintorCheck == null && gasolinaCheck == null)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    void NextCar(int wave)
    {
        List<GameObject> ferramentas = CriaFerramentas(wave);
        CriaDefeitos(ferramentas);
        GetComponent<GameControler>().AtivarLifts();
    }



    void CriaDefeitos(List<GameObject> ferramentas)
    {
        List<GameObject> rodaList = ferramentas.FindAll(delegate (GameObject obj) { return obj.name == "roda"; });
        List<GameObject> gasolinaList = ferramentas.FindAll(delegate (GameObject obj) { return obj.name == "gasolina"; });
        List<GameObject> bicoList = ferramentas.FindAll(delegate (GameObject obj) { return obj.name == "bico"; });
        List<GameObject> aerofolioList = ferramentas.FindAll(delegate (GameObject obj) { return obj.name == "aerofolio"; });
        List<GameObject> extintorList = ferramentas.FindAll(delegate (GameObject obj) { return obj.name == "extintor"; });

        // Shuffled slots 1 to 4 give each wheel a distinct index, and SorteiaFerramentas caps
        // wheels at 4, so defeitos[i] stays in range.
        int[] defeitos = new int[] { 1, 2, 3, 4 };
        KnuthShuffle(defeitos);

        for (int i = 0; i < rodaList.Count; i++)
        {
            GetComponent<GameControler>().InstanciaDefeito("Chave", defeitos[i]);
        }
        // Gasoline, nozzle and wing get at most one defect however many of that tool were drawn,
        // while each extinguisher gets its own.
        GameObject gasolinaAux = ferramentas.Find(delegate (GameObject obj) { return obj.name == "gasolina"; });
        if (gasolinaAux != null)
        {
            GetComponent<GameControler>().InstanciaDefeito("Gasolina");
        }
        GameObject bicoAux = ferramentas.Find(delegate (GameObject obj) { return obj.name == "bico"; });
        if (bicoAux != null)
        {
            GetComponent<GameControler>().InstanciaDefeito("Bico");
        }
        GameObject aerofolioAux = ferramentas.Find(delegate (GameObject obj) { return obj.name == "aerofolio"; });
        if (aerofolioAux != null)
        {
            GetComponent<GameControler>().InstanciaDefeito("Aerofolio");
        }
        for (int i = 0; i < extintorList.Count; i++)
        {
            GetComponent<GameControler>().InstanciaDefeito("Extintor");
        }
    }

    List<GameObject> CriaFerramentas(int wave)
    {
        int ferramentasPorCorner = 0;
        // Tools per corner: waves 1-5 give 1, 6-10 give 2, 11-15 give 3, and later waves give 4.
        // For example, wave 7 gives 2 per corner, 8 tools in all.
        if (wave <= 5)
        {
            ferramentasPorCorner = 1;
        }
        else if (wave <= 10)
        {
            ferramentasPorCorner = 2;
        }
        else if (wave <= 15)
        {
            ferramentasPorCorner = 3;
        }
        else if (wave > 15)
        {
            ferramentasPorCorner = 4;
        }
        Debug.Log(ferramentasPorCorner);


        List<GameObject> ferramentasEmJogo = SorteiaFerramentas(ferramentasPorCorner * 4);

        // Each round j hands tools j*4 to j*4+3 to the four corners in a fresh random order, so
        // every corner gets exactly one tool per round.
        for (int j = 0; j < ferramentasPorCorner; j++)
        {
            int[] numerosShuffled = new int[] { 0, 1, 2, 3 };
            KnuthShuffle(numerosShuffled);
            for (int i = 0; i < 4; i++)
            {
                corners[numerosShuffled[i]].GetComponent<CornerControl>().AdicionaNoCorner(ferramentasEmJogo[i + j * 4]);
            }
        }
        return ferramentasEmJogo;
    }

    List<GameObject> SorteiaFerramentas(int numeroDeFerramentas)
    {
        System.Random numeroAleatorio = new System.Random();
        // At most one wheel set per three tools, capped at 4. For example, 8 tools allow 2 coin
        // flips, and one head leaves 8 - 3 = 5 tools drawn at random from the other four kinds.
        int quantidadeRodaEChave = Mathf.Min((int)(Mathf.Floor(numeroDeFerramentas / 3)), 4);


        int quantidadeRodas = 0;
        for (int j = 0; j < quantidadeRodaEChave; j++)
        {
            if ((numeroAleatorio.Next() % 2) == 1)
            {
                quantidadeRodas++;
            }
        }

        List<GameObject> ferramentasEmJogo = new List<GameObject>();

        for (int i = 0; i < quantidadeRodas; i++)
        {
            // A wheel set is one wheel plus two wrenches, matching the two wrench hits per wheel
            // that GameControler.CorrectHit expects.
            ferramentasEmJogo.Add(roda); ferramentasEmJogo.Add(chave); ferramentasEmJogo.Add(chave);
        }

        int quantidadeResto = numeroDeFerramentas - quantidadeRodas * 3;

        for (int i = 0; i < quantidadeResto; i++)
        {
            switch (numeroAleatorio.Next() % 4)
            {
                case 0: ferramentasEmJogo.Add(extintor); break;
                case 1: ferramentasEmJogo.Add(gasolina); break;
                case 2: ferramentasEmJogo.Add(bico); break;
                case 3: ferramentasEmJogo.Add(aerofolio); break;
            }
        }
        return ferramentasEmJogo;

    }

    static System.Random random = new System.Random();

    /// <summary>
    /// Fisher-Yates shuffle in place. j ranges from i to the last index, so an element may stay
    /// put, and all calls share one static Random.
    /// </summary>
    public static void KnuthShuffle<T>(T[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            int j = random.Next(i, array.Length);
            T swap = array[i];
            array[i] = array[j];
            array[j] = swap;
        }
    }
}
