/*
 * Scores a round from 20 minus the seconds used, the errors and the finished parts. For example,
 * 12 s, 2 errors and 3 parts give 40 - 10 + 60 = 90.
 */
using UnityEngine;

public class ScoreCalc : MonoBehaviour
{
    public int PointsPerMissingSecond = 5;
    public int PointsPerError = -5;
    public int PointsPerCompletePart = 20;

    public int Calculate(int finalSeconds,int errorcount, int CompleteParts)
    {
        int result = 0;
        result = result + (20 - finalSeconds) * PointsPerMissingSecond + errorcount * PointsPerError+ CompleteParts* PointsPerCompletePart;
        return result;
    }
}
