/*
 * Recycles symbol objects: Construct fills a queue with inactive instances under a container
 * child, InstantiateSymbol hands them out and DestroySymbol takes them back. Construct must run
 * first, because DestroySymbol parents returned objects to the container it creates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SymbolsPool : MonoBehaviour
{
    private GameObject poolContainerObject;
    private Queue<GameObject> symbolObjectsPool = new Queue<GameObject>();

    public void Construct(string resourceRequestTag, int initialPoolSize)
    {
        poolContainerObject = new GameObject(Common.Strings.SYMBOLS_POOL_NAME_TEXT);
        poolContainerObject.transform.parent = transform;

        var symbolObject = ResourceManager.sharedManager.LoadPrefab(Common.Strings.SYMBOL_PREFAB, resourceRequestTag);

        for (int i = 0; i < initialPoolSize; i++)
        {
            var symbolObjectInstance = GameObject.Instantiate(symbolObject) as GameObject;
            symbolObjectInstance.transform.parent = poolContainerObject.transform;
            symbolObjectInstance.SetActive(false);
            symbolObjectsPool.Enqueue(symbolObjectInstance);
        }
    }

    public Symbol InstantiateSymbol(string resourceRequestTag)
    {
        GameObject symbolObjectInstance;
		
        // When the queue is empty a fresh instance is made; it is not parented to the container
        // and joins the pool only after DestroySymbol, so the pool grows to peak demand.
        if (symbolObjectsPool.Count == 0)
        {
			var symbolObject = ResourceManager.sharedManager.LoadPrefab(Common.Strings.SYMBOL_PREFAB, resourceRequestTag);
			symbolObjectInstance = GameObject.Instantiate(symbolObject) as GameObject; 

        } else
        {
            symbolObjectInstance = symbolObjectsPool.Dequeue();
            symbolObjectInstance.SetActive(true);
        }

        var symbol = symbolObjectInstance.GetComponent<Symbol>();
        // Reset is called on every handed-out symbol, recycled or new.
        symbol.Reset();
        return symbol;
    }

    public void DestroySymbol(GameObject symbolObject)
    {
        // Returning the same object twice would queue it twice and hand it to two callers.
        symbolObjectsPool.Enqueue(symbolObject);
        symbolObject.SetActive(false);
        symbolObject.transform.parent = poolContainerObject.transform;
    }
}
