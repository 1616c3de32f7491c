/*
 * Marks whether a message came from the user, assistant or system.
 */
namespace TorvoDor.Models;

public enum MessageRole
{
    User,
    Assistant,
    System
}
