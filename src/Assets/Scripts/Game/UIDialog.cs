/*
 * A component with one callback slot, OnDone, for its owner to set.
 */
using System;
using UnityEngine;

public class UIDialog : MonoBehaviour
{
    public Action OnDone;
}
