/*
 * Declares two delegate types that take any number of object arguments, one returning an object
 * and one returning nothing.
 */
using System.Timers;
using UnityEngine;

public delegate object MyDelegate(params object[] args);

public delegate void MyVoidDelegate(params object[] args);
