/*
 * Wraps the Android Answers singleton: the constructor fetches it through JNI, and Log calls the
 * named Java method with another wrapper's underlying Java object.
 */
using UnityEngine;

namespace Fabric.Answers.Internal
{
	internal class AnswersSharedInstanceJavaObject
	{
		private AndroidJavaObject javaObject;

		public AnswersSharedInstanceJavaObject ()
		{
			AndroidJavaClass answersClass = new AndroidJavaClass ("com.crashlytics.android.answers.Answers");
			javaObject = answersClass.CallStatic<AndroidJavaObject> ("getInstance");
		}

		public void Log (string methodName, AnswersEventInstanceJavaObject eventInstance)
		{
			javaObject.Call (methodName, eventInstance.javaObject);
		}
	}
}
