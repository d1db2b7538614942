/*
 * Declares three parameterless ArithmeticException subtypes that Quadruple throws for invalid,
 * underflow and inexact results when their flags are enabled.
 */
using System;

namespace System
{
	
	[Serializable]
	public class InvalidException : ArithmeticException
	{
		public InvalidException()
		{
		} 
	}  
	
	[Serializable]
	public class UnderflowException : ArithmeticException
	{
		public UnderflowException()
		{
		}
	} 
	
	[Serializable]
	public class InexactException : ArithmeticException
	{
		public InexactException()
		{
		}
	}
	
}
