// Stand-in for Google Play In-App Review: request and launch operations complete on the next frame; a test setting can make the request fail.
using Google.Play.Common;
using UnityEngine;

namespace Google.Play.Review
{
    /// <summary>
    /// RequestReviewFlow fails with RequestFlowError when that is set; LaunchReviewFlow accepts
    /// each PlayReviewInfo once and counts launches in LaunchedFlows.
    /// </summary>
    public enum ReviewErrorCode { NoError, ErrorRequestingFlow, ErrorLaunchingFlow }

    public class PlayReviewInfo
    {
        internal bool used;
    }

    public class ReviewManager
    {
        public static ReviewErrorCode RequestFlowError;

        public static int LaunchedFlows { get; private set; }

        static ReviewManager() => StandInEngine.Resetting += () =>
        {
            RequestFlowError = ReviewErrorCode.NoError;
            LaunchedFlows = 0;
        };

        public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow() =>
            new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(RequestFlowError == ReviewErrorCode.NoError ? new PlayReviewInfo() : null, RequestFlowError);

        public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo reviewInfo)
        {
            var error = reviewInfo == null || reviewInfo.used ? ReviewErrorCode.ErrorLaunchingFlow : ReviewErrorCode.NoError;
            if (error == ReviewErrorCode.NoError)
            {
                reviewInfo.used = true;
                LaunchedFlows++;
            }
            return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(error == ReviewErrorCode.NoError ? new VoidResult() : null, error);
        }
    }
}
