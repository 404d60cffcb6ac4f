/*
 * Internal message callback that takes a message id and a message object and returns a bool.
 */
namespace EllaLio.ProjectX.LibClient
{
    delegate bool MessageProc(int msgId, object msgObj);
}
