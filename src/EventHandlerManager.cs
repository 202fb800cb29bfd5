/*
 * Defines EventHandlerFunction, a delegate type for methods that take no arguments and return
 * nothing.
 */
using UnityEngine;

public delegate void EventHandlerFunction();
