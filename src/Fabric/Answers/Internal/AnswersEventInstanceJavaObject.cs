using UnityEngine;

namespace Fabric.Answers.Internal
{
	/// <summary>
	/// Wraps one Java Answers event; AnswersSharedInstanceJavaObject.Log hands its javaObject to the
	/// Java Answers instance.
	/// </summary>
	internal class AnswersEventInstanceJavaObject
	{
		public AndroidJavaObject javaObject;
	}
}
