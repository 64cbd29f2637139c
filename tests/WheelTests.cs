/*
 * Checks the wheel scene: key presses set the wheel's spin and a clamped motion value on its
 * material, and a material factory caches one material per shader name until Dispose destroys
 * them.
 */
using System;
using UnityEngine;
using Xunit;

public class WheelTests : GameTest
{
    /// <summary>
    /// Reads the motion value the wheel writes into the material, looked up by property id.
    /// </summary>
    static float MotionAmount(Material m) { return m.GetFloat(Shader.PropertyToID("_MotionAmount")); }

    [Fact]
    public void UpAndDownSpinTheWheelAndItsClampedMotionGoesToTheMaterial()
    {
        Program.Start("Wheel");
        Rigidbody wheel = Find<Rigidbody>("Wheel");
        Material material = Find<ExampleWheelController>("Wheel").motionVectorRenderer.material;
        // Half a second of up gives -10 angular velocity and 0.1 motion; longer or opposite
        // presses pin the motion at +0.25 or -0.25 while the velocity reaches 100.
        Run("press up 0.5");
        Assert.Equal(-10f, wheel.angularVelocity.x, 3);
        Assert.Equal(0.1f, MotionAmount(material), 3);
        Run("press up 2");
        Assert.Equal(0.25f, MotionAmount(material));
        Run("press down 10");
        Assert.Equal(100f, wheel.angularVelocity.x, 3);
        Assert.Equal(-0.25f, MotionAmount(material));
    }

    [Fact]
    public void MaterialFactoryKeepsOneMaterialAShaderNameAndDisposeDestroysThem()
    {
        Program.Start("Wheel");
        Material wheel = Find<ExampleWheelController>("Wheel").motionVectorRenderer.material;
        // The same shader name returns the cached instance; its name gets the PostFX prefix and it
        // is flagged DontSave.
        Assert.Same(wheel, Scenes.WheelMaterials.Get("Hidden/Wheel/MotionVectors"));
        Assert.Equal("PostFX - MotionVectors", wheel.name);
        Assert.Equal(HideFlags.DontSave, wheel.hideFlags);
        Material plain = Scenes.WheelMaterials.Get("Plain");
        Assert.Equal("PostFX - Plain", plain.name);
        Assert.NotSame(wheel, plain);

        // A name with no shader throws ArgumentException, and the message puts the name between
        // the parentheses.
        var refused = Assert.Throws<ArgumentException>(() => Scenes.WheelMaterials.Get(""));
        Assert.Equal("Shader not found ()", refused.Message);

        Scenes.WheelMaterials.Dispose();
        // The wait gives the engine a step to finish destroying; destroyed materials then compare
        // equal to null, and the next Get builds a new one.
        Run("wait 0.02");
        Assert.True(wheel == null && plain == null);
        Assert.NotSame(wheel, Scenes.WheelMaterials.Get("Hidden/Wheel/MotionVectors"));
    }
}
