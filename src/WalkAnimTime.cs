/*
 * Holds walk animation start and finish times, two floats per zombie type; listWalkTime[n] is the
 * pair for zombieN, n from 0 to 9.
 */
using UnityEngine;

public class WalkAnimTime
{
    //start time, finish time
    static float[] zombie0WalkTime = new float[]{0.32f, 0.82f};
    static float[] zombie1WalkTime = new float[]{0.5f, 0.8f};
    static float[] zombie2WalkTime = new float[]{0.05f, 0.5f};
    static float[] zombie3WalkTime = new float[]{0.36f, 0.85f};
    static float[] zombie4WalkTime = new float[]{0.25f, 0.76f};
    static float[] zombie5WalkTime = new float[]{0.3f, 0.88f};
    static float[] zombie6WalkTime = new float[]{0.41f, 0.98f};
    static float[] zombie7WalkTime = new float[]{0.01f, 0.52f};
    static float[] zombie8WalkTime = new float[]{0.01f, 0.52f};
    static float[] zombie9WalkTime = new float[]{0.32f, 0.82f};
    /// <summary>
    /// Static initializers run in textual order, so the ten arrays exist before this list is built;
    /// declaring it above them would fill the list with nulls.
    /// </summary>
    public static float[][] listWalkTime = new float[][]{zombie0WalkTime, zombie1WalkTime, zombie2WalkTime, zombie3WalkTime, zombie4WalkTime, zombie5WalkTime,
    zombie6WalkTime, zombie7WalkTime, zombie8WalkTime, zombie9WalkTime};
}
