/*
 * A content control that rescales its visual-state animations to its own size. An animation value
 * carries a marker in its fractional part: about .1 means a percentage of width, about .2 a
 * percentage of height. On the first size change with both dimensions positive, the storyboards in
 * this control's visual state groups are scanned. Each marked DoubleAnimation From or To value and
 * each marked key frame value is wrapped in an adapter. On that resize and on every later one,
 * size times percentage is written back into each wrapped value, and the content is clipped to the
 * new bounds.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace IBookReader
{
    public class RelativeAnimatingContentControl : ContentControl
    {
        /// <summary>
        /// Tolerance around the .1 and .2 markers, so floating-point noise still matches; for
        /// example, 50.1 - 50 gives 0.1000000000000014.
        /// </summary>
        private const double magicConstant = 0.000009;

        /// <summary>
        /// Last positive size seen; ResizeAnimations reads it and passes it to every adapter.
        /// </summary>
        private double WIDTH;
        private double HEIGHT;
        /// <summary>
        /// Null until the first valid resize, then filled once. Storyboards changed after that are
        /// not rescanned.
        /// </summary>
        private List<RelativeAnimatedValue> registrations;

        /// <summary>
        /// Which dimension a marked value is relative to.
        /// </summary>
        private enum Mode
        {
            WIDTH,
            HEIGHT
        }

        public RelativeAnimatingContentControl()
        {
            SizeChanged += RelativeAnimatingContentControl_SizeChanged;
        }

        private void RelativeAnimatingContentControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Zero sizes, as when collapsed, are ignored, so no animation is scaled to nothing and
            // the last good size is kept.
            if (e != null)
            {
                if (e.NewSize.Height > 0)
                {
                    if (e.NewSize.Width > 0)
                    {
                        WIDTH = e.NewSize.Width;
                        HEIGHT = e.NewSize.Height;
                        // Clips drawing to the control's own rectangle, so animated content moved
                        // outside the bounds is hidden.
                        RectangleGeometry clip = new RectangleGeometry();
                        clip.Rect = new Rect(0, 0, WIDTH, HEIGHT);
                        Clip = clip;
                        ResizeAnimations();
                    }
                }
            }
        }

        private void ResizeAnimations()
        {
            if (HEIGHT > 0 && WIDTH > 0)
            {
                // Builds the registration list on the first call only; later calls just rewrite
                // values.
                if (registrations == null)
                {
                    registrations = new List<RelativeAnimatedValue>();
                    foreach (VisualStateGroup visualStateGroup in VisualStateManager.GetVisualStateGroups(this))
                    {
                        if (visualStateGroup != null)
                        {
                            foreach (VisualState visualState in visualStateGroup.States)
                            {
                                if (visualState != null)
                                {
                                    Storyboard storyboard = visualState.Storyboard;
                                    if (storyboard != null)
                                    {
                                        foreach (Timeline timeline in storyboard.Children)
                                        {
                                            // Timelines of any other type are skipped.
                                            DoubleAnimation doubleAnimation = timeline as DoubleAnimation;
                                            DoubleAnimationUsingKeyFrames keyFrameAnimation = timeline as DoubleAnimationUsingKeyFrames;
                                            if (doubleAnimation != null)
                                            {
                                                RegistrationsOfDoubleAnimation(doubleAnimation);
                                            }
                                            else if (keyFrameAnimation != null)
                                            {
                                                RegistrationsOfKeyframes(keyFrameAnimation);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Runs on every valid resize, including the first one right after the scan.
                UpdateAnimationsWithNewSize();
            }
        }

        private void UpdateAnimationsWithNewSize()
        {
            foreach (RelativeAnimatedValue relativeAnimatedValue in registrations)
            {
                relativeAnimatedValue.UpdateWithNewDimension(WIDTH, HEIGHT);
            }
        }

        /// <summary>
        /// Each key frame is checked on its own, so one animation may mix width, height and
        /// unmarked frames.
        /// </summary>
        private void RegistrationsOfKeyframes(DoubleAnimationUsingKeyFrames animation)
        {
            foreach (DoubleKeyFrame doubleKeyFrame in animation.KeyFrames)
            {
                Mode? mode = AnimationValueAdapter<DoubleKeyFrame>.ComputeModeFromValue(doubleKeyFrame.Value);
                if (mode.HasValue)
                {
                    registrations.Add(new DoubleKeyFrameAdapter(mode.Value, doubleKeyFrame));
                }
            }
        }

        /// <summary>
        /// To and From are checked separately, so a single animation can yield two adapters,
        /// possibly with different modes.
        /// </summary>
        private void RegistrationsOfDoubleAnimation(DoubleAnimation animation)
        {
            Mode? mode;
            if (animation.To != null)
            {
                mode = AnimationValueAdapter<DoubleAnimation>.ComputeModeFromValue(animation.To.Value);
                if (mode.HasValue)
                {
                    registrations.Add(new DoubleAnimationToAdapter(mode.Value, animation));
                }
            }
            if (animation.From != null)
            {
                Mode? fromMode = AnimationValueAdapter<DoubleAnimation>.ComputeModeFromValue(animation.From.Value);
                if (fromMode.HasValue)
                {
                    registrations.Add(new DoubleAnimationFromAdapter(fromMode.Value, animation));
                }
            }
        }

        /// <summary>
        /// Common base the control iterates over. The mode is fixed at construction.
        /// </summary>
        private abstract class RelativeAnimatedValue
        {
            private double WIDTH;

            private Mode mode;

            public abstract void UpdateWithNewDimension(double width, double height);

            protected double GetWIDTH()
            {
                return WIDTH;
            }

            protected void SetWIDTH(double value)
            {
                WIDTH = value;
            }

            public RelativeAnimatedValue(Mode mode)
            {
                SetMode(mode);
            }

            public Mode GetMode()
            {
                return mode;
            }

            private void SetMode(Mode value)
            {
                mode = value;
            }
        }

        /// <summary>
        /// Holds one animation value as a fraction of a dimension. Derived classes only say how to
        /// read and write the wrapped property.
        /// </summary>
        private abstract class AnimationValueAdapter<T> : RelativeAnimatedValue
        {
            private double percent;

            private T instance;

            private double baseValue;

            protected abstract double GetValue();

            protected abstract void SetValue(double value);

            protected T GetInstance()
            {
                return instance;
            }

            protected void SetInstance(T value)
            {
                instance = value;
            }

            protected double GetBaseValue()
            {
                return baseValue;
            }

            private void SetBaseValue(double value)
            {
                baseValue = value;
            }

            /// <summary>
            /// SetInstance must run before GetValue, because the derived overrides read the value
            /// through GetInstance. Calling the abstract getter here works because the derived
            /// constructors add no state of their own.
            /// </summary>
            public AnimationValueAdapter(Mode mode, T instance) : base(mode)
            {
                SetInstance(instance);
                // Example: To = 50.1 gives mode WIDTH, base 50.0 and percent 0.5.
                SetBaseValue(NormalizeValueToBorderCenter(GetValue()));
                percent = GetBaseValue() / 100;
            }

            /// <summary>
            /// Strips the marker; for example, 75.2 in HEIGHT mode becomes 75.0. Anything not in
            /// WIDTH mode is treated as height.
            /// </summary>
            public double NormalizeValueToBorderCenter(double value)
            {
                if (GetMode() != Mode.WIDTH)
                {
                    return value - 0.2;
                }
                return value - 0.1;
            }

            /// <summary>
            /// Static check done before an adapter exists. Because of Math.Floor, negatives are
            /// measured upward: -49.9 floors to -50 with fraction 0.1, so it is WIDTH with base
            /// -50. By contrast, -50.1 has fraction 0.9 and is not matched. Unmarked values return
            /// null.
            /// </summary>
            public static Mode? ComputeModeFromValue(double value)
            {
                double floor = Math.Floor(value);
                double fraction = value - floor;
                if (fraction >= (0.1 - magicConstant) && fraction <= (0.1 + magicConstant))
                {
                    return Mode.WIDTH;
                }
                if (fraction >= (0.2 - magicConstant) && fraction <= (0.2 + magicConstant))
                {
                    return Mode.HEIGHT;
                }
                return null;
            }

            /// <summary>
            /// The parameters shadow the control's fields of the same names.
            /// </summary>
            public override void UpdateWithNewDimension(double WIDTH, double HEIGHT)
            {
                double size = GetMode() == Mode.WIDTH ? WIDTH : HEIGHT;
                UpdateWithSizeValue(size);
            }

            private void UpdateWithSizeValue(double size)
            {
                // Continuing the example, a width of 400 writes 200 into To, which no longer
                // carries a marker. This is harmless because the list is never rebuilt.
                SetValue(size * percent);
            }
        }

        /// <summary>
        /// Wraps a DoubleAnimation's To; it is only created when To has a value.
        /// </summary>
        private class DoubleAnimationToAdapter : AnimationValueAdapter<DoubleAnimation>
        {
            protected override double GetValue()
            {
                return GetInstance().To.Value;
            }

            protected override void SetValue(double value)
            {
                GetInstance().To = value;
            }

            public DoubleAnimationToAdapter(Mode mode, DoubleAnimation instance) : base(mode, instance)
            {
            }
        }

        /// <summary>
        /// Wraps a DoubleAnimation's From; it is only created when From has a value.
        /// </summary>
        private class DoubleAnimationFromAdapter : AnimationValueAdapter<DoubleAnimation>
        {
            protected override double GetValue()
            {
                return GetInstance().From.Value;
            }

            protected override void SetValue(double value)
            {
                GetInstance().From = value;
            }

            public DoubleAnimationFromAdapter(Mode mode, DoubleAnimation instance) : base(mode, instance)
            {
            }
        }

        /// <summary>
        /// Wraps a single key frame's Value.
        /// </summary>
        private class DoubleKeyFrameAdapter : AnimationValueAdapter<DoubleKeyFrame>
        {
            protected override double GetValue()
            {
                return GetInstance().Value;
            }

            protected override void SetValue(double value)
            {
                GetInstance().Value = value;
            }

            public DoubleKeyFrameAdapter(Mode mode, DoubleKeyFrame instance) : base(mode, instance)
            {
            }
        }
    }
}
