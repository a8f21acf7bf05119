/*
 * Static helpers for Unity game code: destroying GameObjects, list and dictionary manipulation,
 * random picks through UnityEngine.Random, array size checks and overlap tests. They also cover
 * frame-time countdowns, time formatting, screen-to-plane raycasts and sine oscillation. The
 * helpers share no state; ExtractRandomItemFromList builds on GetRandomItemFromList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GeneralUtils
{	

	public static void DestroyGameObjectChildren (GameObject parent)
	{
		foreach (Transform child in parent.transform) {
			UnityEngine.Object.Destroy (child.gameObject);
		}
	}
	
	public static void SafeDestroy (GameObject gameObject)
	{
		if (gameObject != null) {
			UnityEngine.Object.Destroy (gameObject);				
		}
	}

	/// <summary>
	/// When the dictionary is empty or every list is empty, largestKey keeps the value passed in
	/// and largestCount is 0. On ties the first key in enumeration order wins.
	/// </summary>
	public static void GetLargestListDictionary<KeyType,ValueType> (Dictionary<KeyType,List<ValueType>> listDictionary, ref KeyType largestKey, out int largestCount)
	{
		largestCount = 0;
		foreach (KeyValuePair<KeyType,List<ValueType>> pair in listDictionary) {
			if (pair.Value.Count > largestCount) {
				largestCount = pair.Value.Count;
				largestKey = pair.Key;
			}
		}
	}

	/// <summary>
	/// Keeps source order and duplicates; each element is checked with List.Contains against the
	/// whole subtraction list.
	/// </summary>
	public static List<T> SubstractList<T> (List<T> sourceList, List<T> substractionList)
	{
		List<T> remainingList = new List<T> ();
		foreach (T element in sourceList) {
			if (!substractionList.Contains (element)) {
				remainingList.Add (element);
			}
		}
		return remainingList;
	}

	/// <summary>
	/// Removes from the front so that only the last range items remain: with 7 items and range 3,
	/// indices 0 to 3 go.
	/// </summary>
	public static void AbideLastListItemsOnly<T> (List<T> list, int range)
	{
		if (list.Count > range) {
			int totalItemsToRemove = list.Count - range;
			list.RemoveRange (0, totalItemsToRemove);
		}
	}

	public static T GetRandomItemFromList<T> (List<T> list)
	{
		// The int overload of Range excludes the max, so the index spans 0 to Count - 1.
		return list [UnityEngine.Random.Range (0, list.Count)];
	}

	/// <summary>
	/// Picks without repetition from a copy, leaving the input list unchanged; it requires
	/// elementsAmount &lt;= list.Count.
	/// </summary>
	public static List<T> GetRandomItemsFromList<T> (List<T> list, int elementsAmount)
	{
		List<T> tempList = new List<T> (list);
		List<T> itemsFromList = new List<T> ();
		for (int i=0; i<elementsAmount; i++) {
			int index = UnityEngine.Random.Range (0, tempList.Count);
			itemsFromList.Add (tempList [index]);
			tempList.RemoveAt (index);
		}
		return itemsFromList;
	}

	/// <summary>
	/// Draws distinct ints in [minValue, maxValue) by redrawing on repeats; the loop can finish
	/// only if intsAmount &lt;= maxValue - minValue.
	/// </summary>
	public static List<int> GetRandomInts (int minValue, int maxValue, int intsAmount)
	{
		List<int> ints = new List<int> ();
		int random = 0;
		for (int i=0; i<intsAmount; i++) {
			do {
				random = UnityEngine.Random.Range (minValue, maxValue);
			} while(ints.Contains(random));
			ints.Add(random);
		}
		return ints;
	}

	public static T ExtractRandomItemFromList<T> (List<T> list)
	{
		T element = GetRandomItemFromList (list);
		// Remove deletes the first element equal to the pick, which with duplicates may be an
		// earlier copy than the one drawn.
		list.Remove (element);
		return element;
	}

	// ************************** Arrays

	public static bool CheckArraysSameSize (string errorMessage, bool lengthCanBeZero, params Array[] arrays)
	{	
		// Every array's Length is compared with the first one's, and the first mismatch logs and
		// stops. When lengthCanBeZero is false, any empty array also fails with its own message.
		bool sameSize = true;
		if (lengthCanBeZero || arrays [0].Length > 0) {
			int remarkLength = arrays [0].Length;
			foreach (Array anArray in arrays) {
				if (lengthCanBeZero || anArray.Length > 0) {
					if (anArray.Length != remarkLength) {
						sameSize = false;
						Debug.LogError (errorMessage);
						break;
					}
				} else {
					sameSize = false;
					Debug.LogError ("No array should have a length of zero");
					break;
				}
			}
		} else {
			sameSize = false;	
			Debug.LogError ("No array should have a length of zero");
		}
		return sameSize;
	}

    /// <summary>
    /// Boxes are given as left, right, down and up edges. The y tests dy1 &gt; uy2 and dy2 &gt; uy1
    /// treat down as the larger value, and touching edges do not count.
    /// </summary>
    public static bool Check2dCollision(float lx1, float rx1, float dy1, float uy1, float lx2, float rx2, float dy2, float uy2) 
    {
        bool result = false;
        if (lx1 < rx2 && lx2 < rx1 && dy1 > uy2 && dy2 > uy1)
        {
            result = true;
        }
        return result;
    }

    public static bool Check1dCollision(float a1, float b1, float a2, float b2)
    { 
        // Strict comparisons: [0,1] and [1,2] share only an endpoint and return false.
        return a1 < b2 && a2 < b1;
    }

	// ************************** Randomness

	public static bool GetActionProbability (float probability)
	{
		// The float Range includes both ends, so probability 1 always passes.
		return UnityEngine.Random.Range (0.0f, 1.0f) <= probability;
	}

	// ************************** Time

	public static void DeductTimeCount (ref float timeCount, SimpleCallback onCompleted)
	{
		// Counting stops once timeCount reaches zero or below, so onCompleted fires once unless
		// timeCount is set positive again.
		if (timeCount > 0f) {
			timeCount -= Time.deltaTime;
			if (timeCount <= 0f) {
				onCompleted ();
			}
		}
	}

	public static string TranslateTimeToString (float time)
	{
		// 125.678 gives 2 minutes, 5 seconds and 67 hundredths, formatted as 2:5:67 without zero
		// padding.
		int minutes = Mathf.FloorToInt (time / 60f);
		int seconds = Mathf.FloorToInt (time % 60f);
		int miliseconds = Mathf.FloorToInt (time * 100f % 100f);
		return string.Format ("{0}:{1}:{2}", minutes, seconds, miliseconds);
	}

	// ************************** Planes
	
	public static Vector3 GetAimToWorldPoint (Vector3 planeNormal, Vector3 planePoint, Vector3 screenPoint)
	{
		// Returns Vector3.zero when the ray from Camera.main through the screen point misses the
		// plane.
		Vector3 aim = new Vector3 ();
		Plane plane = new Plane (planeNormal, planePoint);
		Ray ray = Camera.main.ScreenPointToRay (screenPoint);
		float s;
		if (plane.Raycast (ray, out s)) {
			aim = ray.GetPoint (s);
		}
		return aim;
	}

	// ************************** Oscillations

	public static void SinMoveVertical (GameObject target, Vector3 basePosition, float frequencyFactor, float amplitude)
	{
		// Sets an absolute position, amplitude * sin(frequencyFactor * seconds since level load)
		// away from basePosition, so each call overwrites the transform.
		float newPositionY = amplitude * Mathf.Sin (frequencyFactor * Time.timeSinceLevelLoad);
		target.transform.position = basePosition + new Vector3 (0f, newPositionY, 0f);
	}

	public static void SinMoveHorizontal (GameObject target, Vector3 basePosition, float frequencyFactor, float amplitude)
	{
		// Same motion as SinMoveVertical, along x.
		float newPositionX = amplitude * Mathf.Sin (frequencyFactor * Time.timeSinceLevelLoad);
		target.transform.position = basePosition + new Vector3 (newPositionX, 0f, 0f);
	}

	public static void SinMoveTransversal (GameObject target, Vector3 basePosition, float frequencyFactor, float amplitude)
	{
		// Same motion along z.
		float newPositionZ = amplitude * Mathf.Sin (frequencyFactor * Time.timeSinceLevelLoad);
		target.transform.position = basePosition + new Vector3 (0f, 0f, newPositionZ);
	}
}
