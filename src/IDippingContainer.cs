using System;
using System.Collections.Generic;
using UnityEngine;

public interface IDippingContainer
{
    void OnObjectDipped();
}
