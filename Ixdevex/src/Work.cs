using System;

/// <summary>
/// Common delegates defining functions excuted asynchronously in the Worker class.
/// </summary>
namespace Ixdevex
{ 
  /// <summary>Common delegate to manipulate background parameter list with no parameters.</summary>
	public delegate void Work();


  /// <summary>Common delegate to manipulate background parameter list with one parameter.</summary>
  /// <typeparam name="T">Type of single parameter</typeparam>
  /// <param name="parameter">Parameter to use</param>
  public delegate void Work<T>(T parameter);


  /// <summary>Common delegate to manipulate background parameter list with two parameters.</summary>
  /// <typeparam name="T">Type of first parameter</typeparam>
  /// <typeparam name="U">Type of second parameter</typeparam>
  /// <param name="parameter1">First parameter to use</param>
  /// <param name="parameter2">Second parameter to use</param>
  public delegate void Work<T, U>(T parameter1, U parameter2);

  /// <summary>Common delegate to manipulate background parameter list with three parameters.</summary>
  /// <typeparam name="T">Type of first parameter</typeparam>
  /// <typeparam name="U">Type of second parameter</typeparam>
  /// <typeparam name="V">Type of third parameter</typeparam>
  /// <param name="parameter1">First parameter to use</param>
  /// <param name="parameter2">Second parameter to use</param>
  /// <param name="parameter3">Third parameter to use</param>
  public delegate void Work<T, U, V>(T parameter1, U parameter2, V parameter3);

  /// <summary>Common delegate to manipulate background parameter list with four parameters.</summary>
  /// <typeparam name="T">Type of first parameter</typeparam>
  /// <typeparam name="U">Type of second parameter</typeparam>
  /// <typeparam name="V">Type of third parameter</typeparam>
  /// <typeparam name="W">Type of fourth parameter</typeparam>
  /// <param name="parameter1">First parameter to use</param>
  /// <param name="parameter2">Second parameter to use</param>
  /// <param name="parameter3">Third parameter to use</param>
  /// <param name="parameter4">Fourth parameter to use</param>
  public delegate void Work<T, U, V, W>(T parameter1, U parameter2, V parameter3, W parameter4);

  /// <summary>Common delegate to manipulate background parameter list with five parameters.</summary>
  /// <typeparam name="T">Type of first parameter</typeparam>
  /// <typeparam name="U">Type of second parameter</typeparam>
  /// <typeparam name="V">Type of third parameter</typeparam>
  /// <typeparam name="W">Type of fourth parameter</typeparam>
  /// <typeparam name="X">Type of fifth parameter</typeparam>
  /// <param name="parameter1">First parameter to use</param>
  /// <param name="parameter2">Second parameter to use</param>
  /// <param name="parameter3">Third parameter to use</param>
  /// <param name="parameter4">Fourth parameter to use</param>
  /// <param name="parameter5">Fifth parameter to use</param>
  public delegate void Work<T, U, V, W, X>(T parameter1, U parameter2, V parameter3, W parameter4, X parameter5);
}
