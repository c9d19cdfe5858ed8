/*
 * Forwards error messages and exceptions to Unity's error and exception logs.
 */
using System;
using UnityEngine;

namespace PrideRen
{
    public static class DebugTools
    {
        public static void LogError(string message)
        {
            Debug.LogError(message);
        }

        public static void LogError(Exception e)
        {
            Debug.LogException(e);
        }
    }
}
