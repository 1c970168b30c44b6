/*
 * Exception type carrying a message, built on Unity's UnityException base.
 */
using UnityEngine;

public class AssertionFailedException : UnityException {
	public AssertionFailedException (string message) : base (message) {}

}
