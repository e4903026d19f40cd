/*
 * Serves colors from an inspector-filled list, stepping forward or back with wraparound or picking
 * at random, through a static instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public List<Color> colorList;
    int currentColorIndex = 0;
    public static ColorManager instance;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// The index moves before the read, so the first call returns entry 1, not 0.
    /// </summary>
    public Color getNextColor()
    {
        currentColorIndex++;

        if (currentColorIndex >= colorList.Count)
        {
            currentColorIndex = 0;
        }

        return colorList[currentColorIndex];
    }

    public Color getPreviousColor()
    {
        currentColorIndex--;

        if (currentColorIndex < 0)
        {
            currentColorIndex = colorList.Count - 1;
        }

        return colorList[currentColorIndex];
    }

    public Color getRandomColor()
    {
        return colorList[UnityEngine.Random.Range(0, colorList.Count)];
    }

}
