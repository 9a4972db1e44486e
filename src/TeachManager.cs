/*
 * Plays back a fixed list of moves that roll the coffin object a quarter turn at a time. Each
 * getNextStep call takes the next direction from the list, advances the shared index and starts a
 * coroutine that turns the coffin 90 degrees around a ground-level pivot. The pivot is chosen from
 * the current box state and the direction. Once the list is used up, the next call destroys the
 * coffin and returns an empty string. Each roll speeds up over fixed-update steps, and its last
 * step is trimmed so the total is exactly 90 degrees.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class TeachManager : MonoBehaviour
{
    /// <summary>
    /// Directions played in order by getNextStep; an entry that matches no direction constant
    /// leaves rotate with a zero axis.
    /// </summary>
    private UnityScript.Lang.Array level1;
    /// <summary>
    /// Acceleration of the roll: it is added to the per-step angle on every fixed update, so the
    /// steps grow 1.5, 3, 4.5 degrees and so on.
    /// </summary>
    private float rotateAngle;
    public GameObject coffin;
    /// <summary>
    /// Selects which pivot offsets rotate uses; rotate only reads it, and it starts as STATE_STAND.
    /// </summary>
    public string boxState;
    /// <summary>
    /// Position of the next entry in level1; only getNextStep advances it.
    /// </summary>
    private int nowIndex;
    public TeachManager()
    {
        level1 = new string[]{ "right", "right", "down", "right", "right", "right", "down" };
        rotateAngle = 1.5f;
        boxState = STATE_STAND;
        nowIndex = 0;
    }
    [NonSerialized]
    public static string STATE_STAND = "STATE_STAND";
    [NonSerialized]
    public static string STATE_LAY_HOR = "STATE_LAY_HOR";
    [NonSerialized]
    public static string STATE_LAY_VER = "STATE_LAY_VER";
    [NonSerialized]
    public static string STATE_SPLIT = "STATE_SPLIT";
    [NonSerialized]
    public static string UP = "up";
    [NonSerialized]
    public static string DOWN = "down";
    [NonSerialized]
    public static string LEFT = "left";
    [NonSerialized]
    public static string RIGHT = "right";
    /// <summary>
    /// Pivot offsets use either half of this (1.5) or all of it (3), depending on the box state and
    /// the direction.
    /// </summary>
    [NonSerialized]
    public static float LENGTH = 3f;
    public virtual string getNextStep()
    {
        // Past the end of the list the coffin is destroyed, and the caller gets an empty string
        // instead of a direction.
        if (nowIndex >= level1.length)
        {
            UnityEngine.Object.Destroy(coffin);
            return string.Empty;
        }
        else
        {
            // Post-increment reads the current entry and then moves the index, so the returned
            // string is the direction whose roll was just started.
            var step = (string)level1[nowIndex++];
            StartCoroutine_Auto(rotate(step));
            return step;
        }
    }
    private IEnumerator rotate(string forward)
    {
        float pointX = 0f;
        float pointZ = 0f;
        Vector3 axis = Vector3.zero;
        // The position is read once, so the pivot stays fixed on the ground at y 0 while the
        // transform moves during the roll.
        var coffinTransformPosition = coffin.transform.position;
        // Standing: the pivot is half LENGTH from the position along the move axis, e.g. position
        // x 0 moving right gives pivot x -1.5 about the forward axis.
        if (boxState == STATE_STAND)
        {
                if (forward == UP)
                {
                    axis = Vector3.left;
                    pointX = coffinTransformPosition.x;
                    pointZ = (coffinTransformPosition.z - LENGTH / 2);
                }
                else
                {
                    if (forward == DOWN)
                    {
                        axis = Vector3.right;
                        pointX = coffinTransformPosition.x;
                        pointZ = (coffinTransformPosition.z + LENGTH / 2);
                    }
                    else
                    {
                        if (forward == LEFT)
                        {
                            axis = Vector3.back;
                            pointX = (coffinTransformPosition.x + LENGTH / 2);
                            pointZ = coffinTransformPosition.z;
                        }
                        else
                        {
                            if (forward == RIGHT)
                            {
                                axis = Vector3.forward;
                                pointX = (coffinTransformPosition.x - LENGTH / 2);
                                pointZ = coffinTransformPosition.z;
                            }
                        }
                    }
                }
        }
        else if (boxState == STATE_LAY_HOR)
        {
                // Lying horizontally: moves along x put the pivot a full LENGTH away, while moves
                // along z use only half.
                if (forward == UP)
                {
                    axis = Vector3.left;
                    pointX = coffinTransformPosition.x;
                    pointZ = (coffinTransformPosition.z - LENGTH / 2);
                }
                else
                {
                    if (forward == DOWN)
                    {
                        axis = Vector3.right;
                        pointX = coffinTransformPosition.x;
                        pointZ = (coffinTransformPosition.z + LENGTH / 2);
                    }
                    else
                    {
                        if (forward == LEFT)
                        {
                            axis = Vector3.back;
                            pointX = (coffinTransformPosition.x + LENGTH);
                            pointZ = coffinTransformPosition.z;
                        }
                        else
                        {
                            if (forward == RIGHT)
                            {
                                axis = Vector3.forward;
                                pointX = (coffinTransformPosition.x - LENGTH);
                                pointZ = coffinTransformPosition.z;
                            }
                        }
                    }
                }
        }
        else if (boxState == STATE_LAY_VER)
        {
                // Lying vertically: the reverse, with full LENGTH along z and half along x. A
                // state or direction matching no branch leaves the axis zero and the pivot at the
                // origin.
                if (forward == UP)
                {
                    axis = Vector3.left;
                    pointX = coffinTransformPosition.x;
                    pointZ = (coffinTransformPosition.z - LENGTH);
                }
                else
                {
                    if (forward == DOWN)
                    {
                        axis = Vector3.right;
                        pointX = coffinTransformPosition.x;
                        pointZ = (coffinTransformPosition.z + LENGTH);
                    }
                    else
                    {
                        if (forward == LEFT)
                        {
                            axis = Vector3.back;
                            pointX = (coffinTransformPosition.x + LENGTH / 2);
                            pointZ = coffinTransformPosition.z;
                        }
                        else
                        {
                            if (forward == RIGHT)
                            {
                                axis = Vector3.forward;
                                pointX = (coffinTransformPosition.x - LENGTH / 2);
                                pointZ = coffinTransformPosition.z;
                            }
                        }
                    }
                }
        }
        float currentRotateAngle = 0;
        float stepAngle = 0;
        while (true)
        {
            // The step grows every frame: after 10 steps the total is 82.5 degrees; step 11 is
            // 16.5, which would bring it to 99.
            stepAngle += rotateAngle;
            currentRotateAngle += stepAngle;
            if (currentRotateAngle >= 90)
            {
                // The last step is cut to 90 minus the angle already applied, 7.5 in that example,
                // so every roll ends at exactly 90 degrees.
                coffin.transform.RotateAround(new Vector3(pointX, 0, pointZ), axis, (stepAngle - currentRotateAngle + 90));
                break;
            }
            else
            {
                coffin.transform.RotateAround(new Vector3(pointX, 0, pointZ), axis, stepAngle);
                // One increment per physics step, so with the default rotateAngle a roll takes 11
                // fixed updates.
                yield return new WaitForFixedUpdate();
            }
        }
    }
}
