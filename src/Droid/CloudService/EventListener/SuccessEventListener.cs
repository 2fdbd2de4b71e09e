/*
 * Two Google Play services task callbacks that write to the console: one prints the success
 * result, the other the failure message. Both hold an ICloudAcquisizioneManager.
 */
using Android.Gms.Tasks;
using Android.Runtime;
using FenneMex.Droid.CloudService;
using System;

namespace FenneMex.Droid.CloudService.EventListener
{
    class SuccessEventListener : Java.Lang.Object, IOnSuccessListener
    {

        FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager;
        public SuccessEventListener(FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager)
        {
            this.acquisizioneManager = acquisizioneManager;
        }

        public void OnSuccess(Java.Lang.Object result)
        {
            // Console.WriteLine(object) prints an empty line for a null result.
            Console.WriteLine(result);
            
        }
    }

    class FailureEventListener : Java.Lang.Object, IOnFailureListener
    {

        FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager;
        public FailureEventListener(FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager)
        {
            this.acquisizioneManager = acquisizioneManager;
        }

        public void OnFailure(Java.Lang.Exception e)
        {
            // Only the message is printed, not the exception type or stack.
            Console.WriteLine(e.Message);
        }
    }
}
