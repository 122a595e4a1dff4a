/*
 * Abstract shop item holding a name, price, owned flag and selection icon. Subclasses such as Car
 * fill these in, and only IsBought has a public setter, so outside code can mark purchases.
 */
using UnityEngine;

public abstract class Item
{
    protected string name;
    protected int price;
    protected bool isBought;
    protected Sprite selectSprite;

    protected Item()
    {

    }

    //Getters and Setters
    public string Name
    {
        get
        {
            return name;
        }
        protected set
        {
            name = value;
        }
    }

    public int Price
    {
        get
        {
            return price;
        }
        protected set
        {
            price = value;
        }
    }

    public bool IsBought
    {
        get
        {
            return isBought;
        }
        set
        {
            isBought = value;
        }
    }

    public Sprite SelectSprite
    {
        get
        {
            return selectSprite;
        }
        protected set
        {
            selectSprite = value;
        }
    }

}
