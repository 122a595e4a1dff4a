/*
 * Defines a shop car and a nested factory that turns an integer car code into a ready Car. Build
 * switches on the code and calls one private builder per type. Each builder fills name, price,
 * prefab and icon through an object initializer, and the prefab and icon are loaded from Unity
 * Resources, which yields null when a path has no asset. Codes outside 0 to 10 fall back to the
 * sport car, the only type created already bought and free.
 */
using UnityEngine;

public class Car : Item
{
    //Brendovi automobila
    public const int SPORT_CAR = 0;
    public const int DRIFT_CAR = 1;
    public const int MINI_CAR = 2;
    public const int ELEGANT_CAR = 3;
    public const int SWEET_CAR = 4;
    public const int MONSTER_TRUCK = 5;
    public const int AMBULANCE = 6;
    public const int POLICE_CAR = 7;
    public const int ARMY_CAR = 8;
    public const int ICE_CREAM_CAR = 9;
    public const int TANK = 10;

    /// <summary>
    /// Template object for this car, exposed read-only through Prefab and set only by the factory
    /// builders.
    /// </summary>
    private GameObject prefab;

    /// <summary>
    /// Private, so cars come only from the nested Factory, which can reach it. Every builder
    /// overrides these defaults except isBought, which stays false for all but the sport car.
    /// </summary>
    private Car()
    {
        price = 0;
        prefab = null;
        isBought = false;
    }

    public GameObject Prefab
    {
        get
        {
            return prefab;
        }
        // The private setter still works in the Factory's object initializers because a nested
        // class can access its outer class's private members.
        private set
        {
            prefab = value;
        }
    }

    public static class Factory
    {
        /// <summary>
        /// Example: Build(3) returns Elegant Car at price 500, while Build(-1) or Build(11) hit
        /// default and return a new bought Sport Car. Callers therefore always get a Car, though
        /// its loaded prefab or sprite can be null.
        /// </summary>
        public static Car Build(int carType)
        {

            switch (carType)
            {
                case SPORT_CAR:
                    return SportCar();
                case DRIFT_CAR:
                    return DriftCar();
                case MINI_CAR:
                    return MiniCar();
                case ELEGANT_CAR:
                    return ElegantCar();
                case SWEET_CAR:
                    return SweetCar();
                case MONSTER_TRUCK:
                    return MonsterTruck();
                case AMBULANCE:
                    return Ambulance();
                case POLICE_CAR:
                    return PoliceCar();
                case ARMY_CAR:
                    return ArmyCar();
                case ICE_CREAM_CAR:
                    return IceCreamCar();
                case TANK:
                    return Tank();
                default:
                    return SportCar();
            }
        }

        /// <summary>
        /// The starting car: price 0, with isBought set directly on the inherited protected field,
        /// so it is owned without a purchase.
        /// </summary>
        private static Car SportCar()
        {
            return new Car
            {
                Name = "Sport Car",
                Price = 0,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/SportCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/1"),
                isBought = true
            };
        }

        /// <summary>
        /// Every paid builder leaves isBought false. Prices never fall as the code grows, from 300
        /// here to 10000 for the tank, with equal prices at codes 2 and 3 and at codes 6 and 7.
        /// </summary>
        private static Car DriftCar()
        {
            return new Car
            {
                Name = "Drift Car",
                Price = 300,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/DriftCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/2")
            };
        }

        private static Car MiniCar()
        {
            return new Car
            {
                Name = "Mini Car",
                Price = 500,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/MiniCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/3")
            };
        }

        private static Car ElegantCar()
        {
            return new Car
            {
                Name = "Elegant Car",
                Price = 500,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/ElegantCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/4")
            };
        }

        private static Car SweetCar()
        {
            return new Car
            {
                Name = "Sweet Car",
                Price = 800,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/SweetCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/5")
            };
        }

        private static Car MonsterTruck()
        {
            return new Car
            {
                Name = "Monster Truck",
                Price = 1000,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/MonsterTruck"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/6")
            };
        }

        private static Car Ambulance()
        {
            return new Car
            {
                Name = "Ambulance",
                Price = 2000,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/Ambulance"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/7")
            };
        }

        private static Car PoliceCar()
        {
            return new Car
            {
                Name = "Police Car",
                Price = 2000,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/PoliceCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/8")
            };
        }

        private static Car ArmyCar()
        {
            return new Car
            {
                Name = "Army Car",
                Price = 4000,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/ArmyCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/9")
            };
        }

        private static Car IceCreamCar()
        {
            return new Car
            {
                Name = "Ice Cream Car",
                Price = 6000,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/IceCreamCar"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/10")
            };
        }

        private static Car Tank()
        {
            return new Car
            {
                Name = "Tank",
                Price = 10000,
                Prefab = Resources.Load<GameObject>("Prefabs/Cars/Tank"),
                SelectSprite = Resources.Load<Sprite>("Sprites/Cars/Icons/11")
            };
        }
    }
}
