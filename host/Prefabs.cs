// What the engine's prefab files would hold, for every path in Car.cs and Road.cs and the coin.
// Sizes and places are such that a round plays: passed obstacles, coins and road segments leave
// "Road Trigger", and a car left at x = 0 crashes within a minute.
using UnityEngine;

/// <summary>
/// Register maps each Resources path to a factory that builds a fresh object; Scenes.Set fills
/// serialized fields as the inspector would.
/// </summary>
public static class Prefabs
{
    private static readonly string[] cars = { "SportCar", "DriftCar", "MiniCar", "ElegantCar", "SweetCar", "MonsterTruck", "Ambulance", "PoliceCar", "ArmyCar", "IceCreamCar", "Tank" };

    public static void Register()
    {
        foreach (string car in cars)
            Engine.RegisterPrefab("Prefabs/Cars/" + car, () => Car(car));
        // Nine roads with the same four obstacle paths each, 36 entries. An obstacle is built the
        // same way whatever the road number.
        for (int road = 1; road <= 9; road++)
        {
            string folder = "Prefabs/Obstacles/" + road + "/";
            Engine.RegisterPrefab(folder + "obs1", () => Obstacle<SingleStatic>("obs1", new Vector2(1.6f, 1.6f)));
            Engine.RegisterPrefab(folder + "obs2", () => Obstacle<DoubleStatic>("obs2", new Vector2(3, 1.6f)));
            Engine.RegisterPrefab(folder + "obs3", Ball);
            Engine.RegisterPrefab(folder + "obs4", () => Long("obs4", 0));
        }
        // The first road's long obstacles show each way of mirroring: scale, sprite flip, scale and particles.
        Engine.RegisterPrefab("Prefabs/Obstacles/1/obs4_truck", () => Long("obs4_truck", 0));
        Engine.RegisterPrefab("Prefabs/Obstacles/1/obs4_crashed", () => Long("obs4_crashed", 1));
        Engine.RegisterPrefab("Prefabs/Obstacles/1/obs4_taxi", () => Long("obs4_taxi", 2));
        Engine.RegisterPrefab("Prefabs/Coin", Coin);
    }

    private static GameObject Car(string name)
    {
        GameObject car = new GameObject(name) { tag = "Car", layer = 5 };
        car.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
        car.AddComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Cars/" + name);
        car.AddComponent<CarMove>();
        CarSound sound = car.AddComponent<CarSound>();
        Scenes.Set(sound, "carClip", Resources.Load<AudioClip>("Sounds/Cars/" + name));
        sound.timeInterval = 2;
        return car;
    }

    /// <summary>
    /// The collider sits on a child "Trigger" tagged ObstacleTrigger. It is parented with
    /// worldPositionStays false, so it keeps a zero local position and moves with the obstacle; the
    /// script and the sprite stay on the parent.
    /// </summary>
    private static GameObject Obstacle<T>(string name, Vector2 size) where T : Obstacle
    {
        GameObject obstacle = new GameObject(name) { layer = 9 };
        obstacle.AddComponent<SpriteRenderer>();
        obstacle.AddComponent<T>();
        GameObject trigger = new GameObject("Trigger") { tag = "ObstacleTrigger", layer = 9 };
        trigger.transform.SetParent(obstacle.transform, false);
        trigger.AddComponent<BoxCollider2D>().size = size;
        return obstacle;
    }

    private static GameObject Ball()
    {
        GameObject ball = Obstacle<Ball>("obs3", new Vector2(1.2f, 1.2f));
        GameObject sprite = new GameObject("sprite");
        sprite.transform.SetParent(ball.transform, false);
        sprite.AddComponent<SpriteRenderer>();
        // Ball's sprite field points at the child, not at the parent's own SpriteRenderer.
        ball.GetComponent<Ball>().sprite = sprite;
        return ball;
    }

    private static GameObject Long(string name, int mirrorType)
    {
        GameObject obstacle = Obstacle<Long>(name, new Vector2(1.5f, 5));
        // mirrorType is passed as an int, and Set converts it when the field is an enum. Only type
        // 2 gets the Smoke child with a ParticleSystem.
        Scenes.Set(obstacle.GetComponent<Long>(), "mirrorType", mirrorType);
        if (mirrorType == 2)
        {
            GameObject smoke = new GameObject("Smoke");
            smoke.transform.SetParent(obstacle.transform, false);
            smoke.AddComponent<ParticleSystem>();
        }
        return obstacle;
    }

    private static GameObject Coin()
    {
        // Unlike an obstacle, the coin carries its own collider, a trigger, and moves with Move;
        // bonusPoints is set to 5.
        GameObject coin = new GameObject("Coin") { layer = 9 };
        BoxCollider2D box = coin.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        coin.AddComponent<SpriteRenderer>();
        Collectable collectable = coin.AddComponent<Collectable>();
        Scenes.Set(collectable, "bonusPoints", 5);
        Scenes.Set(collectable, "collectClip", Resources.Load<AudioClip>("Sounds/coin"));
        coin.AddComponent<Move>();
        return coin;
    }
}
