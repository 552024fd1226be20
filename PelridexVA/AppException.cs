/*
 * An Exception built from a message and the exception it wraps.
 */
using System;

namespace Pelridex.VA
{
	public class AppException : Exception
	{
		public AppException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
