/*
 * Starts the wrapped enumerator as a coroutine on the owner and copies each value it yields, cast
 * to T, into result. Callers poll result for the latest value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoroutineWithData<T>
{
    public Coroutine coroutine { get; private set; }
    public T result;
    private IEnumerator target;

    public CoroutineWithData(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        this.coroutine = owner.StartCoroutine(Run());
    }

    private IEnumerator Run()
    {
        while (target.MoveNext())
        {
            result = (T)target.Current;
            yield return result;
        }
    }
}
