/*
 * Drives an enemy car through a level. At the start it eases the car into place, then it may keep
 * shoving the car toward a fixed x point, and it turns player shots into damage on car parts or on
 * the driver. EnemyHitted is the entry point for hits: it routes to CheckPart or CheckDriver by
 * hit type and handles target hits afterwards. Hit effects are reused through a stack pool that
 * the effect's own Init callback refills. CheckCarHp reads the player's HpValue/HpMax ratio and
 * moves the state field from Full to First to Last, which can trigger a roof-jumping driver. The
 * push coroutine and the bounce tween keep handles so they can be cancelled before a restart or on
 * cleanup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarEnemy : CarBase
{
	/// <summary>
	/// Prefab cloned when _hitFxPool is empty; finished effects come back to the stack through the
	/// callback given to Init in PlayHitFx.
	/// </summary>
	[SerializeField]
	private ParticlesPoolObject _hitFxLink;
	private Stack<ParticlesPoolObject> _hitFxPool = new Stack<ParticlesPoolObject>();

    private float pushCdTimer;
    private Coroutine pushCoroutine;

    /// <summary>
    /// Set once a push has brought x to xOffset or below, so the rest of that short tween stops
    /// moving the car. It is cleared after the follow-up tween starts, but only when HittedByRocket
    /// is false; otherwise it stays set and later short phases do not move the car.
    /// </summary>
    private bool ZeroPoint;

    private bool HittedByRocket;
	public override void CreateCarView(CarViewBase carViewLink, CarHealth cfg)
	{
		base.CreateCarView(carViewLink, cfg);
	}

	/// <summary>
	/// The collider animators start when the tween actually starts, after the delay, and they
	/// receive the same delay as a float parameter. Once the car settles, only the first car gets a
	/// behaviour: a roll above 0.7 (about 30%) calls FindBoss, and otherwise the periodic push loop
	/// starts. Every other car only hides the rocket tutorial.
	/// </summary>
	public override void OnLevelStarted(float delay = 0, bool firstCar = false)
	{
		MoveCarOffsetToDefaultPos(() => 
			{
				if (firstCar)
				{
					if (Random.Range(0.0f, 1.0f) > 0.7f)
					{
						FindBoss();
					}
					else
					{
						StartPushCoroutine();
					}
				}
				else
				{
					carHealthView.rocketTutorialHolder.SetActive(false);
				}
			}, 
			() => 
			{
				carHealthView.leftColliderAnimator.SetFloat("DelayTime", delay);
				carHealthView.leftColliderAnimator.Play("LeftColliderAnimate");
				carHealthView.rightColliderAnimator.SetFloat("DelayTime", delay);
				carHealthView.rightColliderAnimator.Play("RightColliderAnimate");
			}, delay);
	}



	/// <summary>
	/// Tweens a value from the view's x offset times 60 down to 0 over 0.5 s, but uses it only to
	/// bob the car vertically: y is startY plus an elastic curve of that value times 10, and x
	/// stays unchanged. For example, an offset x of 0.1 starts the tween at 6. onStart fires once
	/// the delay has passed.
	/// </summary>
	private void MoveCarOffsetToDefaultPos(System.Action onComplete, System.Action onStart = null, float delay = 0)
	{
		Vector2 offset = carViewLink.GetOffsetMove();
		offset.x *= 60.0f;
		float startY = transform.position.y + offset.y;
		LeanTween.value(offset.x, 0, 0.5f)
			.setOnUpdate(val => 
				{
					offset.x = val;
					transform.position = new Vector3(transform.position.x, 
						startY + LeanTween.easeOutElastic(val, 
							0, val, 0.5f) * 10.0f);
				})
			.setOnComplete(() => 
				{
					onComplete();
				})
			.setEase(LeanTweenType.easeOutCubic)
			.setOnStart(onStart)
			.setDelay(delay);
	}

    private void StopPushCoroutine()
    {
        if (pushCoroutine != null)
        {
            StopCoroutine(pushCoroutine);
            pushCoroutine = null;
        }
    }

    private void StartPushCoroutine()
    {
        // Stopping first keeps at most one push loop running for this car.
        StopPushCoroutine();
        pushCoroutine = StartCoroutine(PushCarTimer());
    }

	/// <summary>
	/// Schedules a push on entry and again after each random 17–25 s wait. isPlayerDead is checked
	/// only when a wait ends.
	/// </summary>
	private IEnumerator PushCarTimer()
	{
		while (!isPlayerDead)
		{

            PushCar(-3.05f, 0.75f);
            pushCdTimer = Random.Range(17.0f, 25.0f);
			yield return new WaitForSeconds(pushCdTimer);
		}
	}

    private void StopBounceDodge()
    {
        if (bounceDodgeHandler != null)
        {
            LeanTween.cancel(bounceDodgeHandler);
            bounceDodgeHandler = null;
        }

    }

    /// <summary>
    /// Squashes the view to (1.3, 0.8, 1) over 0.15 s, holds for 0.5 s, then restores unit scale
    /// over 0.15 s. bounceDodgeHandler always points at the stage in progress, so StopBounceDodge
    /// can cancel either stage; it is cleared when the second stage ends.
    /// </summary>
    private void BounceDodge()
    {
        StopBounceDodge();
        Vector3 scale = new Vector3(1.3f, 0.8f, 1.0f);
        
        bounceDodgeHandler = LeanTween.scale(carViewLink.gameObject, scale, 0.15f).setOnComplete(d => 
        {
            bounceDodgeHandler = LeanTween.scale(carViewLink.gameObject, Vector3.one, 0.15f).setDelay(0.5f).setOnComplete(c => 
            {
                bounceDodgeHandler = null;
            });
        });

    }


    

	public override void OnJumperCD()
	{
        base.OnJumperCD();

        // The squash is deferred 0.1 s after the base handler runs.
        LeanTween.delayedCall(0.1f, () => 
        {
            BounceDodge();
        });


	}

    /// <summary>
    /// Two phases run after the given delay. First, a 0.2 s tween eases x from its current value
    /// toward ENEMY_CAR_POINT each frame and freezes once x is at or below xOffset; because every
    /// frame starts from the current x, the easing compounds. When that tween ends and
    /// HittedByRocket is false, a 1 s tween keeps easing toward ENEMY_CAR_POINT with no limit, and
    /// ZeroPoint is reset.
    /// </summary>
    private void PushCar(float pushTimer, float xOffset)
    {
		LeanTween.delayedCall(pushTimer,
			() =>
			{
				
				LeanTween.value(0, 1, 0.2f)
					.setOnUpdate((float val) => 
						{
							if (!ZeroPoint)
							{
								float point = LeanTween.easeOutQuart(transform.position.x, 
									StaticVariables.ENEMY_CAR_POINT, val);
								transform.position = new Vector3(point, transform.position.y);
								if (transform.position.x <= xOffset)
								{
									ZeroPoint = true;
								}
							}
						})
					.setOnComplete(() => 
						{
						
							if (!HittedByRocket)
							{
								
								LeanTween.value(0, 1, 1.0f)
									.setOnUpdate(val => 
										{
										
											float point = LeanTween.easeOutQuart(transform.position.x, 
												StaticVariables.ENEMY_CAR_POINT, val);
											transform.position = new Vector3(point, transform.position.y);
										});
								ZeroPoint = false;
							}
						});
			});

    }

	public override void OnEnemyCarDestroyed()
	{
		base.OnEnemyCarDestroyed();
		// The giblets animator is a single shared object, so it is moved to this car plus a
		// configured offset before it plays, and a later destruction moves it again.
		PoolsHandlerView.Instance.enemyCarGibletsAnimator.transform.position 
			= transform.position + PoolsHandlerView.Instance.enemyCarGibletsOffset;
		PoolsHandlerView.Instance.enemyCarGibletsAnimator.PlayAnimation();
	}

	/// <summary>
	/// Maps the gun type to its base damage constant; any other type deals 10.
	/// </summary>
	private float PlayerDamage(GunType gType)
	{
		float damage;
		switch (gType)
		{
			case GunType.Gun1:
				damage = StaticVariables.GUN_DAMAGE_DEFAULT;
				break;
			case GunType.Gun2:
				damage = StaticVariables.GUN_DAMAGE_LASER;;
				break;
			case GunType.Gun3:
				damage = StaticVariables.GUN_DAMAGE_VAMPIRE;
				break;
			case GunType.Gun4:
				damage = StaticVariables.GUN_DAMAGE_HYPER;
				break;
			default:
				damage = 10.0f;
				break;

		}
		return damage;
	}

    /// <summary>
    /// Picks the first part whose colliderActiveRange holds pos.y inclusively, with x as the lower
    /// bound and y as the upper; with no match the hit is ignored entirely. Light pierce bonus
    /// damage is considered only while the player is alive and the flag for the current lightPierce
    /// level is true. After any bonus, the part takes the gun's normal damage, the listener starts
    /// its hit reaction and a hit effect plays at pos.
    /// </summary>
    public override void CheckPart(Vector3 pos, GunType gType, ShootListener listener)
    {
		float localY = pos.y;
        CarParts part = CarHealth.Instance.CarParts.Find(p => p.colliderActiveRange.x <= 
			localY && p.colliderActiveRange.y >= localY);
		if (part != null)
		{
			var listeners = part.colliderListeners;
			int count = listeners.Count;
			if (count > 0)
			{
					
				// A listener first in the part's list gets no bonus. For any other listener the
				// chance depends on its position: at index i it comes from lightPierceChance key i
				// + 1, so the second listener (i = 1) uses key 2. If that key is missing, no bonus
				// is rolled.
				if (listeners[0] != listener)
				{
					if (!isPlayerDead)
					{
						var hasLightPierceByLevel = PlayerSkillsConfig.Instance.lightPierceAdditionalDamageChance;
						bool hasLightPierce = hasLightPierceByLevel[PlayerSkillManager.Instance.lightPierce];
						if (hasLightPierce)
						{
							for (int i = 0; i < count; i++)
							{
								if (listeners[i] == listener)
								{
									bool contains = PlayerSkillsConfig.Instance.lightPierceChance
										.ContainsKey(i + 1);
									if (contains)
									{
										float chance = 
											PlayerSkillsConfig.Instance.lightPierceChance[i + 1];
										float rand = Random.Range(0.0f, 1.0f);
										// A roll equal to the chance still succeeds. On success
										// the listener's StartHit runs here and again after the
										// normal damage.
										if (rand <= chance)
										{
											part.CreateDamage(StaticVariables.GUN_DAMAGE_LIGHT_PIERCE);
											part.CheckPart();
											listener.StartHit();
											PoolsHandlerView.Instance.ReactionFlash("FLASH!", 
												Vector3.zero, Color.blue);
										}
									}
									break;
								}
							}
						}
					}
				}
			}
			else
			{
				// With no listeners on the part, the bonus is applied without any roll.
				if (!isPlayerDead)
				{
					var hasLightPierceByLevel = PlayerSkillsConfig.Instance.lightPierceAdditionalDamageChance;
					bool hasLightPierce = hasLightPierceByLevel[PlayerSkillManager.Instance.lightPierce];
					if (hasLightPierce)
					{
						PoolsHandlerView.Instance.ReactionFlash("FLASH!", Vector3.zero, 
							Color.blue);
						part.CreateDamage(StaticVariables.GUN_DAMAGE_LIGHT_PIERCE);
						part.CheckPart();
					}
				}
			}
            part.CreateDamage(PlayerDamage(gType));
            part.CheckPart();
            listener.StartHit();
            PlayHitFx(pos);
		}
    }

    /// <summary>
    /// With a live driver, the shot knocks the driver out: it is either blown along the direction
    /// from the driver to the hit point with force 20, or dropped by driverDropType. Line particles
    /// then spawn according to the gun. Gun3 marks the driver for destruction and may credit
    /// vampire bullets to saved data. Once driverPart is Destroyed, later hits take the else branch
    /// instead.
    /// </summary>
    public override void CheckDriver(Vector3 pos, GunType gType, ShootListener driverListener)
    {
        bool hasDriver = driverPart != null && driverPart.type != PartType.Destroyed;
        if (hasDriver)
        {
			GunType gun = gType;
			bool destroy = false;
			if (driverDropType == DriverDropType.Blow)
			{
				driverViewLink.DropDriverBlow((pos - currentDriverView.transform.position).normalized, 20);
				var driverLink = currentDriverView.transform;
				if (gun == GunType.Gun1)
				{
					
					Vector2 offset = driverLink.position;

					Vector3 newPos = new Vector3(offset.x, offset.y, 0.0f);
					PoolsHandlerView.Instance.LineParticlesHit(newPos, 5.0f, 
						offset);
				}
				else
				{
					if (gun == GunType.Gun2)
					{
						// Gun2 offsets the particles from the driver along the normalized
						// exhaust-to-driver direction by GUN2_WIDTH, after scaling x by the
						// driver's world x scale.
						Vector2 dir = driverLink.position - exhaustEffect.position;
						dir = dir.normalized;
						float height = StaticVariables.GUN2_WIDTH;
					
						Vector2 offset = driverLink.position;
						offset.x *= driverLink.lossyScale.x;
						offset += dir * height;
						Vector3 newPos = new Vector3(offset.x, offset.y, 0.0f);
						PoolsHandlerView.Instance.LineParticlesHit(newPos, 0.5f, 
							dir);
					}
					else
					{
						if (gun == GunType.Gun3)
						{
							// Gun3 reads the last bullet in _currentBullets, so that list must
							// hold at least one entry here. The saved-data edit credits the fixed
							// MIN_VAMPIRE_BULLET_ADD to both counters, and only while driverFree
							// is false.
							var bullet = _currentBullets[_currentBullets.Count - 1];
							destroy = true;
							if (bullet is BulletVampire)
							{
								var bvBullet = bullet as BulletVampire;
								if (PlayerSkillManager.Instance != null)
								{
									SavingData.UserEditData(e => 
										{
											if (PlayerSkillManager.Instance.driverFree == false)
											{
												e.bulletCount += StaticVariables.MIN_VAMPIRE_BULLET_ADD;
												e.vampireBulletCount 
													+= StaticVariables.MIN_VAMPIRE_BULLET_ADD;
												PoolsHandlerView.Instance.ReactionFlash("+" 
													+ StaticVariables.MIN_VAMPIRE_BULLET_ADD,
													null, SoundScript.Instance.text_green);


											}
										});

								}
							}
						}
					}
				}
				// The driver view is destroyed, the part is marked Destroyed and the reference is
				// dropped, so later calls take the no-driver branch.
				if (destroy)
				{
					currentDriverView.isDroped = false;
					Object.Destroy(currentDriverView.gameObject);
					driverPart.type = PartType.Destroyed;
					currentDriverView = null;
				}

			}
			else
			{
				
				driverViewLink.DropDriver(driverDropType);
				var driverLink = currentDriverView.transform;
				if (gun == GunType.Gun1)
				{

					Vector3 offset = driverLink.position;
					offset.x *= driverLink.lossyScale.x;
					offset.z = -1.0f;
					PoolsHandlerView.Instance.LineParticlesHit(offset, 5.0f, 
						Vector2.zero);
				}
				else
				{
					if (gun == GunType.Gun2)
					{
						// Unlike the blow branch, dir is not normalized here, so the offset grows
						// with the distance between exhaust and driver.
						Vector3 dir = driverLink.position - exhaustEffect.position;
						Vector3 offset = driverLink.position;
						offset += dir * StaticVariables.GUN2_WIDTH;
						PoolsHandlerView.Instance.LineParticlesHit(offset, 0.5f, 
							dir);
					}
					else
					{
						if (gun == GunType.Gun3)
						{
							var bullet = _currentBullets[_currentBullets.Count - 1];
							destroy = true;
							if (bullet is BulletVampire)
							{
								var bvBullet = bullet as BulletVampire;
								if (PlayerSkillManager.Instance != null)
								{
									SavingData.UserEditData(e => 
										{
											if (PlayerSkillManager.Instance.driverFree == false)
											{
												// Here the credit is the bullet's own
												// DriverDamageAdd rather than the fixed minimum used
												// for blown drivers.
												e.bulletCount += bvBullet.DriverDamageAdd;
												e.vampireBulletCount += bvBullet.DriverDamageAdd;
												PoolsHandlerView.Instance.ReactionFlash("+" 
													+ bvBullet.DriverDamageAdd,
													null, SoundScript.Instance.text_green);
											}
										});
								}
							}
						}
					}
				}
				
				if (destroy)
				{
					currentDriverView.isDroped = false;
					Object.Destroy(currentDriverView.gameObject);
					driverPart.type = PartType.Destroyed;
					currentDriverView = null;
				}
			}
			
            driverListener.StartHit();

            OnDriverHit(pos, gun, driverListener);

        }
        else
        {
            // Without a live driver, the part state at pos.y takes driver damage and becomes
            // Destroyed only if it is still Active; the states are then rechecked against the
            // car's y.
            driverViewLink.isDroped = false;
            PartState state = 
                driverViewLink.partsAgregator.FindState(pos.y);
            if (state.type == PartType.Active)
            {
                state.DamageState(StaticVariables.GUN_DAMAGE_DRIVER, 
                    PartType.Destroyed);
                driverViewLink.partsAgregator
                    .CheckState(0.0f, transform.position.y);
            }
        }
    }

    public override void CleanCars()
    {
        // The push loop is stopped before base cleanup so that no new push is started for a
        // cleaned car.
        StopPushCoroutine();
        base.CleanCars();
    }


	/// <summary>
	/// Routes hits by type and ignores any type other than Driver or Part. Target handling runs
	/// after the damage step.
	/// </summary>
	public override void EnemyHitted(ShootHitType type, Vector3 pos, ShootListener listener, GunType gunType, bool target)
	{
		switch (type)
		{
			case ShootHitType.Driver:
                CheckDriver(pos, gunType, listener);
				if (target)
				{
					OnTargetHit(pos, target, gunType, listener);
				}
                OnDriverHit(pos, gunType, listener);
				break;
			case ShootHitType.Part:
				CheckPart(pos, gunType, listener);
				if (target)
				{
					OnTargetHit(pos, target, gunType, listener);
				}
				break;
		}
	}

	private void OnDriverHit(Vector3 pos, GunType gunType, ShootListener driver)
	{
	}

	private void OnTargetHit(Vector3 point, bool target, GunType gunType, ShootListener listener)
	{
		// Any gun destroys the pop target; only Gun2 also shows a flash at the target effect's
		// position.
		if (target == true)
		{
			if (gunType == GunType.Gun2)
			{
				PoolsHandlerView.Instance.ReactionFlash("TARGET!!!", 
                    TargetPop.Instance.effectLink.transform.position, SoundScript.Instance.text_red);
			}
			TargetPop.Instance.DestroyTarget();
			
		}
	}

	/// <summary>
	/// Reuses a pooled effect when one is available; StopAllCoroutines cuts any playback still
	/// running on it before it is moved and replayed. A new instance registers a callback that
	/// parks it at the origin and pushes it back onto _hitFxPool.
	/// </summary>
	private void PlayHitFx(Vector3 point)
	{
		if (_hitFxPool.Count == 0)
		{
			var fx = Object.Instantiate(_hitFxLink, transform.position, 
				Quaternion.identity, null);
			fx.Init(p => 
				{
					p.transform.position = Vector3.zero;
					_hitFxPool.Push(p);
				});

			fx.transform.position = point;
			fx.PlayFx();

		}
		else
		{
			var fx = _hitFxPool.Pop();
			fx.StopAllCoroutines();
			fx.transform.position = point;
			fx.PlayFx();
		}
	}

	/// <summary>
	/// Compares the player's HpValue/HpMax ratio with three limits. At or below DEAD_LIMIT_0 the
	/// car is mirrored, the level is marked lost and the player's death is raised. Otherwise state
	/// only moves forward, Full to First at DEAD_LIMIT_1 and First to Last at DEAD_LIMIT_2, each
	/// once. Both checks run in one call, so a single drop past both limits plays both stages.
	/// </summary>
	public override void CheckCarHp()
	{
		float percent 
			= PlayerManager.Instance.HpValue / PlayerManager.Instance.HpMax;
		if (percent <= StaticVariables.DEAD_LIMIT_0)
		{
            Vector3 scale = transform.localScale;
            scale.x = -1.0f;
            scale.y = 1.0f;
            PanelManager.Instance.LevelEnd.IsWin = false;
            transform.localScale = scale;
            GameManager.Instance.OnPlayerDied();
		}
        else
        {
            if (percent <= StaticVariables.DEAD_LIMIT_1)
            {
                if (state == CarState.Full)
                {
                        Debug.LogError("CAR 30%");
                    state = CarState.First;

                    SoundScript.Instance.PlayEffect(3, minDelay: 0.8f);
                    OnCar30Percents();
                }
            }
            if (percent <= StaticVariables.DEAD_LIMIT_2)
            {
                if (state == CarState.First)
                {

                    Debug.LogError("CAR 10%");



                    state = CarState.Last;
                    SoundScript.Instance.PlayEffect(3, minDelay: 0.8f);
                    OnCar10Percents();
                    // At the Last stage, a driver that is not already a jumper may jump with
                    // chance JUMP_CHANCE. The driver part is marked Destroyed and isJumper is set
                    // even when the current driver view is not a CarDriverRoofJumper, in which
                    // case no jump plays.
                    if (isJumper == false)
                    {
                        if (Random.Range(0.0f, 1.0f) <= StaticVariables.JUMP_CHANCE)
                        {
                            isJumper = true;
                            driverPart.type = PartType.Destroyed;
                            CarDriverRoofJumper jumper = currentDriverView as CarDriverRoofJumper;
                            if (jumper != null)
                                jumper.Jump();

                        }
                    }
                }
            }
        }
    }
}
