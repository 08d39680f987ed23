/*
 * Keeps score, record and wave in static fields, which outlive scene loads, so every scene reads
 * the same values. Wave starts at 1, and nothing here is saved to disk.
 */
using UnityEngine;

public static class ScoreKeeper
{
    static int playerScore=0;
    static int record=0;
    static int wave=1;

    public static int getWave()
    {return wave;}

    public static void setWave(int i)
    {wave=i;}
    public static void SetPlayerScore(int newScore)
    {
        playerScore = newScore;
    }

    public static int GetPlayerScore()
    {
        return playerScore;
    }

    public static void SetRecord(int newRecord)
    {
        record = newRecord;
    }

    public static int GetRecord()
    {
        return record;
    }
}
