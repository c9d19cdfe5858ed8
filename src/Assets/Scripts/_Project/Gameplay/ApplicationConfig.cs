/*
 * Serializable app settings: a progress config for the UI and an A/B config version string.
 */
using System;

[Serializable]
public class ApplicationConfig
{
	public ProgressConfig uiConfig;
	public string abConfigVersion;
}
