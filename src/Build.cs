/*
 * Static builders that place physics objects on a circular ground and record each one in the
 * Build_Script list on the object named System. Every placement goes through CreateObject, which
 * drops the requested position onto that arc and rotates the object. The Build methods lay out
 * rows, walls, pyramids, houses and card houses, spacing pieces by prefab collider sizes.
 * GetLevels turns a slider object count into a level count for each shape. RemoveObject and
 * RemoveAll destroy entries through the same list and reset related state.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class Build {

    /// <summary>
    /// These prefab slots are read by Build_Script.Operator, and Build_Script fills any that are
    /// still null with default materials.
    /// </summary>
    public static GameObject stackA;
    public static GameObject pyramidA;
    public static GameObject wallA;
    public static GameObject houseA;
    public static GameObject houseB;
    public static GameObject towerA;
    public static GameObject towerB;
    public static GameObject castleA;
    public static GameObject castleB;
    public static GameObject charthouseA;

    public static GameObject CreateObject(GameObject objA, Vector2 pos)
    {
        GameObject obj = GameObject.Instantiate(objA);
        // Moves y down by 250 − √(62500 − x²), the drop of a circle of radius 250 centred at (0,
        // −250), so pos.y reads as height above that arc. For example, x = 150 gives 250 − 200 =
        // 50 lower, and x = 0 gives no shift. For |x| above 250 the root is of a negative number
        // and yields NaN.
        obj.transform.position = pos - new Vector2(0, 250 -Mathf.Sqrt(-Mathf.Pow(pos.x, 2) + 62500));
        // Rotated by whatever Useful.GetAngle returns for the circle centre and the placed
        // position.
        obj.transform.Rotate(new Vector3(0,0,Useful.GetAngle(new Vector2(0,-250), obj.transform.position)));
        // Every created object is appended to the System list, which RemoveAll, RemoveObject and
        // the frame-rate cleanup in Build_Script rely on.
        GameObject.Find("System").GetComponent<Build_Script>().objects.Add(obj);
        return obj;
    }

    /// <summary>
    /// Same placement as above, with an extra rotation added to the arc angle; for example, 90
    /// stands a brick or plank on its end.
    /// </summary>
    public static GameObject CreateObject(GameObject objA, Vector2 pos, float rotation)
    {
        GameObject obj = GameObject.Instantiate(objA);
        obj.transform.position = pos - new Vector2(0, 250 - Mathf.Sqrt(-Mathf.Pow(pos.x, 2) + 62500));
        obj.transform.Rotate(new Vector3(0, 0, rotation+Useful.GetAngle(new Vector2(0, -250), obj.transform.position)));
        GameObject.Find("System").GetComponent<Build_Script>().objects.Add(obj);
        return obj;
    }
    public static void RemoveObject(int index)
    {
        // Unity destroys the object at the end of the frame, so the element is still in the list
        // when the next line reads objects[index] again to remove it.
        GameObject.Destroy(GameObject.Find("System").GetComponent<Build_Script>().objects[index]);
        GameObject.Find("System").GetComponent<Build_Script>().objects.Remove(GameObject.Find("System").GetComponent<Build_Script>().objects[index]);
        GameObject.Find("DestructionCounter").GetComponent<DestructionMeter_Script>().Reset();
    }

    public static void BuildRow(GameObject objA, Vector2 pos, int size)
    {
        // World width is collider width times local scale. Every builder derives its spacing this
        // way, so its prefabs need a BoxCollider2D.
        float objSizeX = objA.GetComponent<BoxCollider2D>().size.x * objA.transform.localScale.x;
        
        // These loops stop only when the counter equals the size, so sizes are expected to be zero
        // or positive.
        for(int a = 0; a!=size; a++)
        {
            // Centres the row on pos: for size 3 and width 1 the offsets are −1, 0 and 1.
            CreateObject(objA, pos + new Vector2(a*objSizeX  - objSizeX*size * 0.5f +0.5f*objSizeX, 0));
        }
    }

    public static void BuildLossyRow(GameObject objA, Vector2 pos, int length)
    {
        float objSizeX = objA.GetComponent<BoxCollider2D>().size.x * objA.transform.localScale.x;

        for (int a = 0; a != length; a++)
        {
            // Leaves gaps of half a width: for length 4 and width 1 the offsets are −2, −0.5, 1
            // and 2.5.
            CreateObject(objA, pos + new Vector2(a*(1.5f *  objSizeX) - 0.5f * length * objSizeX, 0));
        }
    }

    public static void BuildLossyWall(GameObject objA, Vector2 pos, int length, int height)
    {
        float objSizeY = objA.GetComponent<BoxCollider2D>().size.y * objA.transform.localScale.y;
        float objSizeX = objA.GetComponent<BoxCollider2D>().size.x * objA.transform.localScale.x;
        for (int a = 0; a != height; a++)
        {
            // Even rows take the full length. Odd rows shift half a width right and hold one
            // object less, staggering the rows like brickwork.
            if(a%2==0)
            BuildLossyRow(objA, pos +new Vector2(0,a*objSizeY), length);
            if(a%2==1)
            BuildLossyRow(objA, pos + new Vector2(0.5f * objSizeX, a * objSizeY), length-1);
        }
    }

    public static void BuildChartHouseRow(Vector2 pos, int size)
    {
        float objSizeX = Build_Script.plank.GetComponent<BoxCollider2D>().size.x * Build_Script.plank.transform.localScale.x;

        for (int a = 0; a != size; a++)
        {
            // Each card is two planks leaning at +64 and −64 degrees, set a quarter plank width
            // either side and spaced 4.9 units apart. The added half-row width centres the row on
            // pos.
            CreateObject(Build_Script.plank, pos - new Vector2(0.25f*objSizeX + a*4.9f, 0.7f*objSizeX) + new Vector2(0.5f*size*4.9f,0), 64);
            CreateObject(Build_Script.plank, pos - new Vector2(-0.25f * objSizeX + a * 4.9f, 0.7f * objSizeX)+ new Vector2(0.5f * size * 4.9f, 0), -64);
        }

        // Flat planks lie across the size − 1 gaps between neighbouring cards, 0.9 units below
        // pos.
        for(int a =0; a!= size -1; a++)
        {
            CreateObject(Build_Script.plank, pos + new Vector2(-a*4.9f + 0.5f * objSizeX -4.9f, -0.9f)+new Vector2(0.5f * size  * 4.9f, 0));
        }

    }

    /// <summary>
    /// Clears every placed object, then the weapons and the cost held on System. Operator calls
    /// this before each rebuild.
    /// </summary>
    public static void RemoveAll()
    {
        for (int a = 0; a != GameObject.Find("System").GetComponent<Build_Script>().objects.Count; a++)
        {
            GameObject.Destroy(GameObject.Find("System").GetComponent<Build_Script>().objects[a]);
        }
        GameObject.Find("System").GetComponent<Build_Script>().objects.Clear();
        GameObject.Find("System").GetComponent<Weaponary_Script>().RemoveAll();
        GameObject.Find("System").GetComponent<System_Script>().cost = 0;
    }

    /// <summary>
    /// Inverts the object count each layout uses. Stack uses 3 per level. A pyramid of n levels
    /// uses n(n+1)/2, so 10 objects give (√81 − 1)/2 = 4. Wall takes the square side √n. House uses
    /// 3 per cell on an n×n grid. Tower uses 3 cells of 3 objects per level, so 9 per level.
    /// Unknown building types give 0.
    /// </summary>
    public static int GetLevels(int objects, int building)
    {
        if(building == Buildings.Stack)
        {
            return (objects / 3);
        }
        if(building == Buildings.Pyramid)
        {
            return (int)((Mathf.Sqrt(8f*objects + 1f)-1f)*0.5);
        }
        if(building == Buildings.Wall)
        {
            return (int)Mathf.Sqrt(objects);
        }
        if (building == Buildings.House)
        {
            // objects / 3 is integer division before the root, so 30 objects give √10, truncated
            // to 3, and 29 give √9 = 3.
            return (int)Mathf.Sqrt(objects / 3);
        }
        if(building == Buildings.Tower)
        {
            return objects / 9;
        }
        return 0;
    }

    public static void BuildChartHouse(Vector2 pos, int size)
    {
        // Rows shrink by one per level and rise 4.7 units, ending in a single card on top.
        for(int a = 0; a!= (size); a++)
        {
            BuildChartHouseRow(pos + new Vector2(0,a*4.7f), size-a);
        }
    }

    public static void BuildCastle(Vector2 pos)
    {
        float objSizeX = Build_Script.brick.GetComponent<BoxCollider2D>().size.x * Build_Script.brick.transform.localScale.x;
        // The castle layout is fixed: a staggered 10×6 brick wall with two-wide brick-and-plank
        // houses of 7 and 8 levels on either side. The slider is not used.
        BuildLossyWall(Build_Script.brick, pos + new Vector2(2,0), 10, 6);
        BuildHouse(Build_Script.brick, Build_Script.plank, pos + new Vector2(10.5f * objSizeX + 2f + 0.6f, 0), 2, 7);
        BuildHouse(Build_Script.brick, Build_Script.plank, pos + new Vector2(- 8.4f * objSizeX, 0), 2, 8);
    }

    public static void BuildPyramid(GameObject objA, Vector2 pos, int size)
    {
        // Rows step up by the prefab height and shrink by one, so a size of 4 uses 4 + 3 + 2 + 1 =
        // 10 objects.
        float objSize = objA.GetComponent<BoxCollider2D>().size.y * objA.transform.localScale.y;
        for (int a = 0; a != size; a++)
        {
            BuildRow(objA, pos +new Vector2(0, a * objSize), (size-a));
        }
    }

    public static void BuildStack(GameObject objA, Vector2 pos, int size)
    {
        float objSize = objA.GetComponent<BoxCollider2D>().size.y * objA.transform.localScale.y;
        float objSizeX = objA.GetComponent<BoxCollider2D>().size.x * objA.transform.localScale.x;
        for (int a = 0; a != size; a++)
        {
            // Three columns one width apart, so each level uses three objects.
            CreateObject(objA, pos + new Vector2(-objSizeX, a * objSize));
            CreateObject(objA, pos + new Vector2(0, a * objSize));
            CreateObject(objA, pos + new Vector2(objSizeX, a * objSize));
        }
    }

    public static void BuildWall(GameObject objA, Vector2 pos, int length, int height)
    {
        float objSizeX = objA.GetComponent<BoxCollider2D>().size.x * objA.transform.localScale.x;
        float objSizeY = objA.GetComponent<BoxCollider2D>().size.y * objA.transform.localScale.y;

        for (int a = 0; a != length; a++)
        {
            for(int b = 0; b!= height; b++)
            CreateObject(objA, pos + new Vector2(a*objSizeX - length * 0.5f * objSizeX, b * objSizeY));
        }
    }

    public static void BuildHouse(GameObject objA, GameObject objB, Vector2 pos, int length, int height)
    {
        float objSizeX = objA.GetComponent<BoxCollider2D>().size.x * objA.transform.localScale.x;
        float objSizeY = objA.GetComponent<BoxCollider2D>().size.y * objA.transform.localScale.y;

        float objSizeX2 = objB.GetComponent<BoxCollider2D>().size.x * objB.transform.localScale.x;
        float objSizeY2 = objB.GetComponent<BoxCollider2D>().size.y * objB.transform.localScale.y;

        // Raises the base by half of objA's width, which is its vertical extent once rotated 90
        // degrees, so the uprights start at the surface.
        pos += new Vector2(0, 0.5f * objSizeX);

        for(int h = 0; h!= height; h++)
        for (int a = 0; a != length; a++)
        {
                // Each cell is two objA pieces rotated upright, each set half its thickness in
                // from an end of the objB plank, with the plank on top. A level is one plank
                // height plus one upright length tall.
                CreateObject(objA, pos + new Vector2(-0.5f * objSizeX2 + 0.5f * objSizeY + objSizeX2 * a  - length * objSizeX2 * 0.5f + objSizeX2, h * (objSizeY2 + objSizeX)), 90);
                CreateObject(objA, pos + new Vector2(0.5f * objSizeX2 - 0.5f * objSizeY + objSizeX2 * a - length * objSizeX2 * 0.5f +objSizeX2, h * (objSizeY2 + objSizeX)), 90);
                CreateObject(objB, pos + new Vector2(objSizeX2 * a - length * objSizeX2 * 0.5f + objSizeX2, 0.5f * objSizeX + h * (objSizeY2+objSizeX)));
        }
    }

    public static void BuildTower(Vector2 pos, int reps = 1)
    {
        // Counts reps down to 1, one unit of height per level, with bricks at ±2 and a plank 0.7
        // above them.
        for(; reps!=0; reps--)
        {
            CreateObject(Build_Script.brick, pos+new Vector2(-2, reps), 90);
            CreateObject(Build_Script.brick, pos+new Vector2(2, reps), 90);
            CreateObject(Build_Script.plank, pos+new Vector2(0, reps+0.7f), 0);
        }
    }
}
