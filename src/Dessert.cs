using System;
using System.Collections.Generic;
using UnityEngine;

public class Dessert : RecipeItem
{
    protected string m_CopyFromID;
    protected List<Color> m_DessertColors;
    public virtual List<Color> DessertColors { get { throw new NotImplementedException(); } }
    public AssembleController AssembleController { get { throw new NotImplementedException(); } }
    public virtual void Copy() { }
}
