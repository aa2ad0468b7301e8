using UnityEngine;

/// <summary>
/// A base target class that describes the location where
/// a interaction event is destined for (e.g. user taps on an image).
/// </summary>
public class BaseTarget {
}
