/*
 * Each frame fetches the seguir component on Enemy and loads the scene at build index 8 once its
 * vida is no longer above zero.
 */
using System;
using UnityEngine;

[Serializable]
public class boss1muere : MonoBehaviour
{
    public GameObject Enemy;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        seguir Enemyscript = (seguir)Enemy.GetComponent(typeof(seguir));
        if (!(Enemyscript.vida > 0))
        {
            Application.LoadLevel(8);
        }
    }

    public virtual void Main()
    {
    }
}
