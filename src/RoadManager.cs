using UnityEngine;
using System.Collections.Generic;


public class RoadManager
{

    private static RoadManager instance;

    public static RoadManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new RoadManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Must equal the nine Build calls, indices 0 to 8.
    /// </summary>
    public const int ROAD_COUNT = 9;

    private int selectedIndex;

    // Prepares the road instances at the start
    private Road[] roadInstances = {
            Road.Factory.Build(0), Road.Factory.Build(1), Road.Factory.Build(2),
            Road.Factory.Build(3), Road.Factory.Build(4), Road.Factory.Build(5),
            Road.Factory.Build(6), Road.Factory.Build(7), Road.Factory.Build(8)
    };

    private RoadManager()
    {
    }

    /// <summary>
    /// Returns the count of the bought roads
    /// </summary>
    public int BoughtRoadsCount
    {
        get
        {
            // Reloads player data on every read.
            PlayerData playerData = GameStateManager.Instance.LoadPlayerData(false);
            // One more than the stored list, so an empty boughtRoadTypes gives 1.
            return playerData.boughtRoadTypes.Count + 1;
        }
    }

    /// <summary>
    /// Returns the road the user selected
    /// </summary>
    /// <returns></returns>
    public Road GetSelectedRoad()
    {
        return roadInstances[selectedIndex];
    }

    /// <summary>
    /// Selects a road type
    /// </summary>
    /// <param name="roadType">The type of the selected road</param>
    public void SelectRoad(int roadType)
    {
        // roadType isn't range-checked here. GetSelectedRoad and GetRoadInfo index the array
        // directly, so it must be 0 to ROAD_COUNT - 1.
        selectedIndex = roadType;
    }

    /// <summary>
    /// Returns information about a road
    /// </summary>
    /// <param name="roadType">The type of the road</param>
    /// <returns></returns>
    public Road GetRoadInfo(int roadType)
    {
        return roadInstances[roadType];
    }

    /// <summary>
    /// Sets a list of bought roads
    /// </summary>
    /// <param name="boughtRoads"></param>
    public void SetBoughtRoads(List<int> boughtRoads)
    {
        foreach (int i in boughtRoads)
        {
            // Only sets roads as bought. Roads missing from the list keep their current state.
            roadInstances[i].IsBought = true;
        }
    }

}
