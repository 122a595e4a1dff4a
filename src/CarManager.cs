/*
 * Holds one Car object per car type, built once when the lazily created instance is first made. It
 * tracks which car is selected and marks bought cars from saved data.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager
{
    private static CarManager instance;

    public const int CAR_COUNT = 11;

    int selectedIndex;
    /// <summary>
    /// The array index equals the car type, so valid types run from 0 to 10. Any other type throws
    /// when indexed.
    /// </summary>
    private Car[] carInstances =
    {
        Car.Factory.Build(0), Car.Factory.Build(1), Car.Factory.Build(2),
        Car.Factory.Build(3), Car.Factory.Build(4), Car.Factory.Build(5),
        Car.Factory.Build(6), Car.Factory.Build(7), Car.Factory.Build(8),
        Car.Factory.Build(9), Car.Factory.Build(10)
    };

    private CarManager()
    {

    }

    public static CarManager Instance// Property
    {
        get
        {
            if (instance == null)
            {
                instance = new CarManager();
            }
            return instance;
        }
    }

    public int BoughtCarsCount
    {
        get
        {
            PlayerData playerData = GameStateManager.Instance.LoadPlayerData(false);
            // The +1 counts a car that is not in the saved bought list, so an empty list gives 1.
            return playerData.boughtCarTypes.Count + 1;
        }
    }

    public Car GetSelectedCar()
    {
        return carInstances[selectedIndex];
    }

    public void SelectCar(int carType)
    {
        // The index is stored unchecked. A bad value fails later, in GetSelectedCar.
        selectedIndex = carType;
    }

    public Car GetCarInfo(int carType)
    {
        return carInstances[carType];
    }

    public void SetBoughtCars(List<int> boughtCars)
    {
        foreach (int carNo in boughtCars)
        {
            // This only sets flags to true and never clears them, so cars missing from the list
            // keep their current state.
            carInstances[carNo].IsBought = true;
        }
    }
}
