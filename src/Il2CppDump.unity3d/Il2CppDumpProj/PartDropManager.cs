/*
 * A scene-wide drop-settings holder that derives from a generic singleton base typed on itself;
 * inspector-filled lists of drop defaults and driver drop sets plus one base config back lookups
 * keyed by DropType and an onFinish flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartDropManager : MonoBehaviourSingleton<PartDropManager>
{
	public BaseDropConfig BaseDropConfig
	{
		get
		{
			return null;
		}
	}

	public List<DriverDropSet> DriverDropConfigs
	{
		get
		{
			return null;
		}
	}

	private void Awake()
	{
	}

	public PushDrop GetPushConfig(DropType type, bool onFinish)
	{
		return null;
	}

	public RotateDrop GetRotateConfig(DropType type, bool onFinish)
	{
		return null;
	}

	[SerializeField]
	private List<DropDefaults> _dropConfig;

	[SerializeField]
	private List<DriverDropSet> _driverDropConfigs;

	[SerializeField]
	private BaseDropConfig _baseDropConfig;
}
