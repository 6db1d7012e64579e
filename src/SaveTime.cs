/*
 * One static DateTime shared across all code rather than per instance; until assigned it holds
 * DateTime.MinValue.
 */
using UnityEngine;
using System;

using ForceFieldData;

public class SaveTime
{
	public static DateTime saveTime;
}
