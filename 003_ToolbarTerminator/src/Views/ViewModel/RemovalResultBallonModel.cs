/*
 * Carries whether a removal succeeded into a balloon. Success is fixed in the constructor.
 */
using System;
using AbGui.Controls.NotifyIcon;

namespace ToolbarTerminator.Views.ViewModel
{
    public class RemovalResultBallonModel : BalloonModel
    {
        public RemovalResultBallonModel(Boolean result)
        {
            Success = result;
        }

        public bool Success { get; private set; }
    }
}
