// A typed command the host could not carry out (an unknown object, button or command, a bad number).
using System;

public class CommandException : Exception
{
	public CommandException(string message) : base(message)
	{
	}
}
