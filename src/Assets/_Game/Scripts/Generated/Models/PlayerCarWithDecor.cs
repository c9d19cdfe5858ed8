using System.Collections.Generic;
using UnityEngine;

public class PlayerCarWithDecor
{
    public PlayerCarType type;
    public List<DecorTypeAndValue> decor;
}
