using UnityEngine;
using Util;

namespace ServerBattle
{
	public class State_Attack : IServerFsm
	{
		// locals
		private float m_syncElapsedTime;
		private bool m_isMoving;
		// from nature
		private float m_tick = 0.3f;
		/// <summary>
		/// The default of 1 holds only until UpdateStat replaces it in Start.
		/// </summary>
		private float m_range = 1f;

		public State_Attack() : base()
		{
		}

		// from IFsm
		protected override void Start(CharacterState prevState)
		{
			m_isMoving = true;
			// Seeding with the full tick means the first MoveToRange call refreshes the path
			// without waiting.
			m_syncElapsedTime = m_tick;

			UpdateStat();

			FieldObject target = character.GetTarget() as FieldObject;
			if( target != null )
			{
				// Only a target out of range triggers movement here; an in-range target is left
				// for Update to attack.
				if( character.IsInRange( target, m_range ) == false )
				{
					if( character.IsMoveCommon == true ) // or accessible
					{
						UpdateDestination( target );
						character.OnMoveStart( 1f );
						character.BroadCastMove();

						if( character.type == TYPE.MONSTER  )
						{
							Monster monster = character as Monster;
							monster.AIState =  Monster.AI.PROCESS;
						}
					}
				}
			}
		}

		private bool IsFirAttack()
		{
			// AttackSpeed is in milliseconds, so 800 gives 0.8 seconds; the state acts without a
			// playing attack only while total time is under that.
			return character.Time_Total < character.Nature.AttackSpeed * 0.001f; // ms -> f
		}

		protected override void Update(float deltaTime)
		{
			if( character.IsPlayingAttack == true || IsFirAttack() == true )
			{
				FieldObject target = character.GetTarget() as FieldObject;
				// A missing or dead target ends the attack: a monster that must return goes back
				// to ai or retargets, and anything else goes idle with an explicit stop broadcast.
				if( target == null || ( target != null && target.IsState_Dead == true ) )
				{
					if( character.type == TYPE.MONSTER)
					{
						Monster monster = character as Monster;
						if( monster.NeedReturn == true )
						{ //몬스터는 ai가 없어서 중재해줌. hp회복을 위해.
							if( target == null)
							{
								character.ChangeState( CharacterState.ai, false);
							}
							else
							{
								// 타일이랑 싸우는데 타일이 죽으면 타겟이 변경이 되야 됨.
								switch( target.type )
								{
								case TYPE.PET:
								case TYPE.TILE:
								case TYPE.CHEST:
									// When the dead target is a pet, tile or chest, the monster
									// switches to that object's owning player instead of leaving
									// combat.
									character.SetEnemy( TYPE.PLAYER, target.Owner.Instance_id );
									break;
								default :
									character.ChangeState( CharacterState.ai, false);
									break;
								}
							}
						}
						else
						{
							character.ChangeState( CharacterState.idle, false ); // not send moveStop
							character.BroadCastStop();
						}
					}
					else
					{
						character.ChangeState( CharacterState.idle, false ); // not send moveStop
						character.BroadCastStop();
					}
					return;
				}

				bool isInrange = character.IsInRange( target, m_range );
				if( isInrange == false )
				{
					// Out of range, a monster that has strayed too far goes back to ai instead of
					// chasing.
					bool needReturn = CheckReturn();
					if( needReturn == true )
					{
						character.ChangeState( CharacterState.ai, false); // move to begin position
					}
					else
					{
						if( character.IsMoveCommon == true ) // or accessible
						{
							m_isMoving = true;
							if( character.type == TYPE.MONSTER )
							{
								Monster monster = character as Monster;
								// A monster whose AI is off gets its path computed and sent
								// immediately, then its AI is set to PROCESS; other monsters only
								// advance along their current path.
								if( monster.AIState == Monster.AI.OFF ) // AIState가 off인 경우에는 경로를 계산해 준다.
								{
									UpdateDestination( target );
									MoveToRange( deltaTime, true ); // now
									monster.AIState = Monster.AI.PROCESS;
								}
							}
							else
							{
								UpdateDestination( target );
								MoveToRange( deltaTime );
							}
							character.OnMove( deltaTime );
						}
					}
				}
				else
				{
					// The first in-range tick after moving only broadcasts the stop, so the attack
					// starts on the following tick.
					if( m_isMoving == true )
					{
						m_isMoving = false;
						character.BroadCastStop(); // stop
					}
					else
					{
						CheckAttackTarget( target );
					}
				}
			}
		}

		private bool CheckReturn()
		{
			if( character.type == TYPE.MONSTER )
			{
				Monster monster = (Monster)character;
				if( monster.NeedReturn == false ) // not need return ( aiming )
					return false;

				// 귀환여부 체크 : 총 이동 범위가 전투 귀환 범위의 제곱 보다 큰지 
				float distance = ZooUtil.GetDistance(monster.Position, monster.BeginPosition);
				// The distance is compared with the squared patrol range, so a PatrolRange of 5
				// means returning once the distance reaches 25.
				return distance >= (float)System.Math.Pow(monster.PatrolRange, 2);
			}
			return false;
		}

		private void MoveToRange( float deltaTime, bool now = false )
		{
			m_syncElapsedTime += deltaTime;
			// Destination checks are throttled to one per 0.3 seconds unless now forces one.
			if( m_syncElapsedTime >= m_tick || now == true )
			{
				m_syncElapsedTime = 0f;
				bool isMove = character.CheckDestination(); // performance 
				if( isMove == true )
				{
					character.OnMoveStart( 1f );
					character.BroadCastMove();
				}
			}
		}

		private void UpdateDestination( FieldObject target )
		{
			character.SetDestination( target.Position );
		}

		private void UpdateStat()
		{
			// AttackRange is scaled by a tenth, so 15 gives a range of 1.5.
			m_range = character.Nature.AttackRange * 0.1f;
		}

		private void CheckAttackTarget( FieldObject target )
		{
			character.ObjectAngle = character.SetObjectAngle( target.Position.X, target.Position.Y );
			character.Time_LastAttack = character.Time_Total;
			character.OnAttack( target );
			// The range is refreshed after every attack so stat changes take effect on the next
			// range check.
			UpdateStat();
		}

		protected override void End(CharacterState nextState)
		{
			// Players keep their target when moving to counter or attack_buff; tiles keep it only
			// for counter; every other transition for these types releases it.
			if( character.type == TYPE.PLAYER &&
				nextState != CharacterState.counter &&
				nextState != CharacterState.attack_buff)
			{
				character.ReleaseTarget();
			}

			if( character.type == TYPE.TILE &&
				nextState != CharacterState.counter )
			{
				character.ReleaseTarget();
			}
		}
	}
}
