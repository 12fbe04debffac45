/*
 * Builds a RecipeStep from an XML element by reflection, where the tag plus "RecipeStep" names the
 * class. For example, tag "Mix" gives MixRecipeStep, constructed with the element itself. The
 * method returns null for null input or an unknown type.
 */
using System;
using System.Security;
using UnityEngine;

public class RecipeStepBuilder
{
    public static RecipeStep BuildStep(SecurityElement child)
    {
        RecipeStep step = null;

        if (null != child)
        {
            Type type = Type.GetType(child.Tag + "RecipeStep");

            if (null == type)
            {
                Debug.LogError("RecipeStep could not be instantiated as the element named " + child.Tag + "RecipeStep is not the name of a derived class of RecipeStep");
            }
            else
            {
                step = Activator.CreateInstance(type, child) as RecipeStep;
            }
        }

        return step;
    }
}
