/*
 * Small static helpers for vectors, mouse position, angles, bounds checks, string padding, and
 * booleans.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Useful
{
   
    public static Vector2 Vec3toVec2(Vector3 input)
    {
        return new Vector2(input.x, input.y);
    }

    public static Vector3 AdaptMousePosition()
    {
        // The mouse position in world space, with z fixed at -1.
        return new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y, -1f);
    }

    public static float GetAngle(Vector2 A, Vector2 B)
    {
        // The result is between -90 and 90. When A.y equals B.y, the float division gives an
        // infinity, and atan turns that into ±90.
        return -( Mathf.Atan((A.x - B.x) / (A.y - B.y)) * Mathf.Rad2Deg); // Winkel in Grand
    }

    public static bool isInside(Vector2 start, Vector2 end, Vector2 pos)
    {
        // The comparisons are strict, so points on an edge count as outside. start must be the
        // lower-left corner and end the upper-right.
        if (pos.x > start.x && pos.x < end.x && pos.y > start.y && pos.y < end.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Pads with spaces up to the given length, so "ab" with length 4 becomes "ab  ". Longer text
    /// is returned unchanged.
    /// </summary>
    public static string adaptLengthString(string text, int length)
    {
        if (text.Length > length)
        {
            return text;
        }
        else
        {
            while (text.Length != length)
            {
                text += " ";
            }
            return text;
        }
    }

    public static bool Toggle(bool input)
    {
        if(input == true)
        {
            input = false;
        }
        else
        {
            input = true;
        }

        return input;
    }
}
