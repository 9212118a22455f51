/*
 * Animates a float from a start value to an end value over a duration, advancing with
 * TimeInfoMgrBattle.deltaTime. Start sets the range and resets elapsed time, and Start must run
 * before Update. Each Update adds time, maps the progress through Sample and stores the result in
 * value. Update returns true once the duration has passed. The mapping is linear unless
 * SetCurveType switches it to a piecewise-linear curve.
 */
using UnityEngine;

public class Cures_LerpEx
{
	bool misUpdate = false;
	float mOrgX = 0.0f;
	float mOrgY = 0.0f;
	float mOrgTime = 0.0f;

	float mOrgDlt = 0.0f;

	
	InterpolationType mNowType = InterpolationType.Line;
	float[] mTimeCures;
	float[] mValueCures;

	float mUseTime = 0.0f;
	float mOutValue = 0.0f;

	public Cures_LerpEx()
	{
		

	}




	public float value
	{
		get{ return mOutValue;}
	}


	/// <summary>
	/// The curve gets an extra (0, 0) point in front of the given points. _Curves must be at least
	/// as long as _timeCurve, and times should ascend, because Sample picks the first time at or
	/// past the progress.
	/// </summary>
	public void SetCurveType(float[] _timeCurve, float[] _Curves)
	{
		mNowType = InterpolationType.Curve;

		mTimeCures = new float[_timeCurve.Length + 1];
		mValueCures = new float[_Curves.Length + 1];

		mTimeCures[0] = 0.0f;
		mValueCures[0] = 0.0f;

		for (int ii = 0; ii < _timeCurve.Length; ii++)
		{
			mTimeCures[1 + ii] = _timeCurve[ii];
			mValueCures[1 + ii] = _Curves[ii];
		}
	}

	public void Start(float _x,float _y,float _t)
	{
		mOrgX = _x;
		mOrgY = _y;
		mOrgTime = _t;

		misUpdate = true;
		mUseTime = 0.0f;

		
		mOrgDlt = mOrgY - mOrgX;
		mOutValue = mOrgX;
	}


	public bool Update()
	{
		bool mibreak = false;
		mUseTime += TimeInfoMgrBattle.deltaTime;
		float mProg = mUseTime / mOrgTime;

		if (mProg >= 1.0f)
		{
			mibreak = true;
		}




		float mFac = Sample(mProg);

		mOutValue = mOrgX + (mFac * mOrgDlt);


		return mibreak;
	}


	float Sample(float factor)
	{
		float mBarryCentricCoord = 0.0f;
		mBarryCentricCoord = Mathf.Clamp01(factor);
				
		
		switch (mNowType)
		{
			
		case InterpolationType.Line:
			
			break;
		case InterpolationType.Curve:
			


			{
				
				// Example: for times [0, 0.5, 1] and values [0, 0.8, 1], a progress of 0.25 stops
				// at index 1 with source index 0. The local factor is 0.25 / 0.5 = 0.5, so the
				// result is 0 + 0.8 × 0.5 = 0.4.
				int mdestindex = -1;
				float mfacbuf = 0.0f;
				for (int autoIndex = 0; autoIndex < mTimeCures.Length; autoIndex++)
				{
					var postwo = mTimeCures[autoIndex];
					mdestindex = autoIndex;
					if (postwo >= mBarryCentricCoord)
					{
						break;
					}
				}



				int msrcindex = mdestindex - 1;

				if (msrcindex < 0)
				{
					msrcindex = 0;
				}

				
				

				if (mdestindex >= mTimeCures.Length)
				{
					mdestindex = msrcindex;
				}




				float src_barry = mTimeCures[mdestindex] - mTimeCures[msrcindex];
				if (src_barry > 0.0f)
				{
					mfacbuf = (mBarryCentricCoord - mTimeCures[msrcindex]) / src_barry;
				}
				else
				{
					mfacbuf = 0.0f;
				}
				

				mfacbuf = Mathf.Clamp01(mfacbuf);


				float src_value = mValueCures[msrcindex];
				float dst_value = mValueCures[mdestindex];

				float value = dst_value - src_value;

				mBarryCentricCoord = src_value + (value * mfacbuf);

				break;
			}
			
			
		}

		return mBarryCentricCoord;
	}}
