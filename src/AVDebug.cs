using UnityEngine;
using System;
using System.Diagnostics;

/// Provides logging, warning and error routines for use both in-editor and in-game/on device
/// When building final version, configurations defined should be removed so that compiler
/// will omit debug calls from the C# call trace.
public class AVDebug {

	/// <summary>
	/// Calls are compiled in only when at least one listed symbol is defined where the call is
	/// made. Otherwise the call and its argument evaluation are dropped.
	/// </summary>
	[Conditional(	"UNITY_EDITOR"), 
	 Conditional(	"LOG_ALL"),
	 Conditional(	"DEBUG")]
	public static void Log (object msg) {
	}

	[Conditional(	"DEBUG"), 
	 Conditional(	"UNITY_EDITOR"), 
	 Conditional(	"LOG_ALL")]
	public static void Log (object msg, UnityEngine.Object context) {
	}		

	[Conditional(	"LOG_ALL"), 
	 Conditional(	"UNITY_EDITOR"), 
	 Conditional(	"LOG_WARN_ERROR"),
	 Conditional(	"DEBUG")]
	public static void LogWarning (object msg) {
	}		

	[Conditional(	"LOG_WARN_ERROR"), 
	 Conditional(	"UNITY_EDITOR"), 
	 Conditional(	"LOG_ALL"),
	 Conditional(	"DEBUG")]
	public static void LogWarning (object msg, UnityEngine.Object context) {
	}		

	/// <summary>
	/// Errors keep the widest symbol list, so LOG_ERROR_ONLY builds keep error calls and drop Log
	/// and LogWarning calls.
	/// </summary>
	[Conditional(	"LOG_ERROR_ONLY"), 
	 Conditional(	"UNITY_EDITOR"), 
	 Conditional(	"LOG_WARN_ERROR"),
	 Conditional(	"DEBUG"),
	 Conditional(	"LOG_ALL")]
	public static void LogError (object msg) {
		UnityEngine.Debug.LogError (msg);
	}		


	[Conditional(	"LOG_ALL"), 
	 Conditional(	"UNITY_EDITOR"), 
	 Conditional(	"LOG_ERROR_ONLY"), 
	 Conditional(	"LOG_WARN_ERROR"),
	 Conditional(	"DEBUG")]
	public static void LogError (object msg, UnityEngine.Object context) {
	}		


	/// <summary>
	/// Assert calls exist only in DEBUG builds, and the condition expression is not evaluated
	/// elsewhere.
	/// </summary>
	[Conditional( "DEBUG")]
	public static void Assert (bool condition, string message) {
		if (!condition) {
		}
	}
}
