/*
 * Pairs a start and an end state so a transition can serve as a dictionary key. Equality and the
 * hash both depend on the two states in order.
 */
using System;

/*
This class represents transition between each pair of states
*/
public partial class StateTransition<S> : IEquatable<StateTransition<S>>
{
	protected S mInitState;
	protected S mEndState;

	public StateTransition()
	{

	}

	public StateTransition( S init, S end )
	{
		mInitState = init;
		mEndState = end;
	}

	public override Int32 GetHashCode()
	{
		// A null start or end state gives hash 0.
		if( mInitState == null || mEndState == null )
		{
			return 0;
		}

		int piBaseHashValue = 17, TIMEFACTOR = 23;

		// With state hashes 1 and 2 this gives (17 * 23 + 1) * 23 + 2 = 9018; swapping them
		// changes the result.
		piBaseHashValue = piBaseHashValue * TIMEFACTOR + mInitState.GetHashCode();
		piBaseHashValue = piBaseHashValue * TIMEFACTOR + mEndState.GetHashCode();

		return piBaseHashValue;
	}

	public bool Equals( StateTransition<S> other )
	{
		return other != null && object.Equals( mInitState, other.mInitState ) && object.Equals( mEndState, other.mEndState );
	}

	public S GetInitState()
	{
		return mInitState;
	}

	public S GetEndState()
	{
		return mEndState;
	}
}
