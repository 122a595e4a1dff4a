/*
 * Serializable save record for scores, cash, the selected car and road codes, and the owned codes.
 * SocialManager's save code turns it into a string for PlayerPrefs or bytes for the cloud. Each
 * Save method sets one field and returns the same instance so calls chain, e.g.
 * data.SaveCashPoints(50).SaveCar(2).
 */
using System.Collections.Generic;

[System.Serializable] //Omogucava da se ova klasa moze serijalizovati
public class PlayerData
{
    public int highScore; //Maksimalan postignuti poen
    public int lastScore; //Poslednji postignuti poen
    public int totalScore; //Unutrasnji skor za ostvarivanje bonusa - No implicitno postavlja na nulu
    public int cashPoints; //Igracki novac
    public int selectedCarType;
    public int selectedRoadType;
    public List<int> boughtRoadTypes = new List<int>();
    public List<int> boughtCarTypes = new List<int>();

    public PlayerData SaveHighScore(int score)
    {
        highScore = score;
        return this;
    }

    public PlayerData SaveLastScore(int score)
    {
        lastScore = score;
        return this;
    }

    public PlayerData SaveTotalScore(int score)
    {
        totalScore = score;
        return this;
    }

    public PlayerData SaveCashPoints(int cash)
    {
        cashPoints = cash;
        return this;
    }

    public PlayerData SaveCar(int carType)
    {
        selectedCarType = carType;
        return this;
    }

    public PlayerData SaveRoad(int roadType)
    {
        selectedRoadType = roadType;
        return this;
    }

    /// <summary>
    /// Adding a code that is already in the list changes nothing, so each owned code appears once.
    /// </summary>
    public PlayerData SaveBoughtRoad(int road)
    {
        if (!boughtRoadTypes.Contains(road))
        {
            boughtRoadTypes.Add(road);
        }
        return this;
    }

    public PlayerData SaveBoughtCar(int car)
    {
        if (!boughtCarTypes.Contains(car))
        {
            boughtCarTypes.Add(car);
        }
        return this;
    }
}
