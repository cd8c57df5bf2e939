// Part of the HOTween stand-in: the ease curves, from 0 at the start to 1 at the end.
using System;

namespace Holoville.HOTween
{
	internal static class Ease
	{
		internal static double Evaluate(EaseType type, double t)
		{
			switch (type)
			{
				case EaseType.EaseInQuad:
					return t * t;
				case EaseType.EaseOutQuad:
					return t * (2.0 - t);
				case EaseType.EaseOutBack:
					const double back = 1.70158;
					double u = t - 1.0;
					return 1.0 + u * u * ((back + 1.0) * u + back);
				case EaseType.EaseOutBounce:
					return Bounce(t);
				case EaseType.EaseOutElastic:
					if (t <= 0.0 || t >= 1.0)
						return t;
					const double period = 0.3;
					return Math.Pow(2.0, -10.0 * t) * Math.Sin((t - period / 4.0) * 2.0 * Math.PI / period) + 1.0;
				default:
					return t;
			}
		}

		static double Bounce(double t)
		{
			const double k = 7.5625, d = 2.75;
			if (t < 1.0 / d)
				return k * t * t;
			if (t < 2.0 / d)
			{
				t -= 1.5 / d;
				return k * t * t + 0.75;
			}
			if (t < 2.5 / d)
			{
				t -= 2.25 / d;
				return k * t * t + 0.9375;
			}
			t -= 2.625 / d;
			return k * t * t + 0.984375;
		}
	}
}
