using System;
using System.Collections.Generic;
using UnityEngine;

public class AutoFlowTextManager : MonoBehaviour
{
    protected string localizedKey;
}
