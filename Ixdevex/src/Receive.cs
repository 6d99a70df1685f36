/*
 * Takes a request Message and returns a Message.
 */
namespace Ixdevex
{
  public delegate Message Receive(Message request);
}
