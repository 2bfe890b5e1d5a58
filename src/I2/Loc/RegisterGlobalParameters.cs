/*
 * Adds itself to the localization manager's parameter providers while enabled, relocalizing all
 * text once when first added, and removes itself on disable. This base returns null for every
 * parameter name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace I2.Loc
{
    public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
    {
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this))
            {
                LocalizationManager.ParamManagers.Add(this);
                LocalizationManager.LocalizeAll(true);
            }
        }

        public virtual void OnDisable()
        { 
            LocalizationManager.ParamManagers.Remove(this);
        }

        public virtual string GetParameterValue(string ParamName)
        {
            return null;
        }
    }
}
