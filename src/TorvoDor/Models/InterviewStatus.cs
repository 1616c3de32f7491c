/*
 * Names the states an interview moves through, including paused and error.
 */
namespace TorvoDor.Models;

public enum InterviewStatus
{
    Idle,
    Waiting,
    Ready,
    Listening,
    Paused,
    Error
}
