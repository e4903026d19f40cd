/*
 * Builds the objects a level would start with, wires their references to each other and returns
 * the components the caller needs.
 */
using System.Collections.Generic;
using UnityEngine;

// What the scene file would hold.
public static class Scene
{
    public static ColorManager colors()
    {
        ColorManager colorManager = new GameObject("ColorManager").AddComponent<ColorManager>();
        colorManager.colorList = new List<Color> { new Color(1, 0, 0), new Color(0, 0, 1) };
        return colorManager;
    }

    public static MyPlayer arena(out Player rival)
    {
        new GameObject("Main Camera").AddComponent<Camera>().transform.position = new Vector3(0, 10, 0);
        MyPlayer player = ball<MyPlayer>("Ball");
        player._particleSystem = new GameObject("Burst").AddComponent<ParticleSystem>();
        // AddComponent runs GameManager.Awake at once, which sets the shared instance. Its Start,
        // which moves the player, waits for the first frame, so the player assigned here is
        // already in place.
        new GameObject("GameManager").AddComponent<GameManager>().player = player;
        rival = ball<Player>("Rival");
        rival.direction = new Vector3(-1, 0, 0);
        return player;
    }

    static T ball<T>(string name) where T : Player, new()
    {
        GameObject ballObject = new GameObject(name);
        // The Rigidbody is added first, so it is there when Player.init looks it up.
        ballObject.AddComponent<Rigidbody>();
        return ballObject.AddComponent<T>();
    }

    public static DenemePlayer cell()
    {
        GameObject cellObject = new GameObject("Cell");
        // The object stays inactive while its components and fields are set up. OnEnable therefore
        // first runs at the SetActive below, with agarID and both objects in place.
        cellObject.SetActive(false);
        cellObject.AddComponent<Rigidbody>();
        DenemePlayer cell = cellObject.AddComponent<DenemePlayer>();
        cell.agarID = "12345";
        cell.attackPath = new GameObject("AttackPath");
        cell.massText = new GameObject("MassText");
        cellObject.SetActive(true);
        return cell;
    }
}
