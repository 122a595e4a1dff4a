/*
 * Creates the single coin from a prefab at the origin when the scene starts, initialises it and
 * places it.
 */
using UnityEngine;

public class CollectableManager : MonoBehaviour {

    private static CollectableManager instance;

    [SerializeField]
    private GameObject coinPrefab;

    private Collectable coinCollectable;

    public static CollectableManager Instance//Property
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    void Start () {

        // The field is replaced by the scene instance, so it no longer refers to the prefab after
        // Start.
        coinPrefab = Instantiate(coinPrefab, Vector2.zero, Quaternion.identity);
        coinCollectable = coinPrefab.GetComponent<Collectable>();
        // Start is called by hand so the coin is set up before Reposition runs in the same frame.
        coinCollectable.Start();
        coinCollectable.Reposition();
    }
}
