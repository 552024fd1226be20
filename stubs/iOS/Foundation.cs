// Stand-in for the iOS SDK's Foundation and CoreGraphics types that the app uses.
using System;
using nfloat = System.Runtime.InteropServices.NFloat;

namespace Foundation
{
	/// <summary>Names a class for the Objective-C runtime; here it only records the name.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class RegisterAttribute : Attribute
	{
		public RegisterAttribute(string name) { Name = name; }
		public string Name { get; }
	}

	public class NSDictionary
	{
	}
}

namespace CoreGraphics
{
	public struct CGRect
	{
		public CGRect(nfloat x, nfloat y, nfloat width, nfloat height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public nfloat X { get; }
		public nfloat Y { get; }
		public nfloat Width { get; }
		public nfloat Height { get; }
	}
}
