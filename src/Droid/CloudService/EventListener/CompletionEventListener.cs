/*
 * Google Play services completion callback that holds an ICloudAcquisizioneManager; OnComplete
 * runs when the task ends, whether it succeeded or not.
 */
using Android.Gms.Tasks;
using FenneMex.CloudService;
using System;
using Android.Runtime;

namespace FenneMex.Droid.CloudService.EventListener
{
    class CompletionEventListener : Java.Lang.Object, IOnCompleteListener
    {
        FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager;
        Android.Gms.Tasks.Task taskResult;

        public CompletionEventListener(FenneMex.Interfaces.ICloudAcquisizioneManager acquisizioneManager)
        {
            this.acquisizioneManager = acquisizioneManager;
        }
        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            // IsSuccessful is what tells a success from a failure here, since both reach
            // OnComplete.
            bool taskCompleted = task.IsSuccessful;

        }
    }
}
