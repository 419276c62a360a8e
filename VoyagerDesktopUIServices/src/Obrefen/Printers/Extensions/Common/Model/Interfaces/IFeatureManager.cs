/*
 * Base contract shared by the typed feature managers: it identifies the feature, reports whether
 * it is specified, supported, restricted and required, compares the current value with the default
 * and factory default, and raises events when the current value, default value or restricted state
 * changes.
 */
using System;

namespace Obrefen.Printers.Extensions.Common.Model.Interfaces
{
    /// <summary>
    /// Base interface for all types of FeatureManager.
    /// </summary>
    public interface IFeatureManager : IDisposable
    {
        CoreInterop.FeatureIdentifierClr GetFeature();

        bool IsSpecified();

        bool IsSupported();

        bool IsRestricted();

        void SetIsSpecified(bool isSpecified);

        string GetConfigRestrictionMessage();

        string GetCbrMessage();

        bool IsRequired();

        bool IsSpecifiedDefault();

        bool IsSpecifiedFactoryDefault();

        bool IsCurrentValueDifferentFromDefaultValue();

        bool IsCurrentValueDifferentFromFactoryDefaultValue();

        event EventHandler CurrentValueChanged;

        event EventHandler DefaultValueChanged;

        event EventHandler RestrictedStateChanged;
    }
}
