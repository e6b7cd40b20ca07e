/*
 * Turns a Grid holding exactly two child elements into a card that flips between them with a 3D
 * rotation. On Loaded, Init moves the children into two Border wrappers and builds a Viewport3D
 * whose single quad is painted with a VisualBrush of each face. It also prepares one storyboard
 * for each flip direction. Filp picks a storyboard from the front wrapper's current opacity,
 * rewrites its rotation angles and starts it against this control; when the storyboard ends,
 * FilpEndCommand runs. During a flip the flat borders are hidden and only the 3D quad is shown,
 * and then the other border fades in.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

using Prism.Commands;
using Client.Common.Base;
using System.Windows.Input;
using System.Linq;
using Client.Controls.Base;

namespace Client.Controls.Controls
{
    /// <summary>
    /// Interaction logic for FilpControl.xaml
    /// </summary>
    public partial class FilpControl : Grid
    {

        /// <summary>
        /// Both storyboards are built by Init. Each one hides the visible face, spins the 3D quad
        /// and reveals the other face, and Filp rewrites the rotation child's From and To before
        /// every run.
        /// </summary>
        Storyboard front2BackStory;
        Storyboard back2FrontStory;
        /// <summary>
        /// The flip commands are created here so they exist without any binding. Before Loaded they
        /// do nothing, because Filp returns while the wrappers are unset.
        /// </summary>
        public FilpControl()
        {


            InitializeComponent();


            Loaded += FilpControl_Loaded;

     

            ToFrontCommand = new DelegateCommand(() =>
            {
                Filp(FilpType.ToFront);
            });
            ToBackCommand = new DelegateCommand(() =>
            {
                Filp(FilpType.ToBack);
            });

        }


        public static readonly DependencyProperty ToFrontCommandProperty = DependencyProperty.Register(nameof(ToFrontCommand), typeof(ICommand), typeof(FilpControl));

        public ICommand ToFrontCommand
        {
            get { return (ICommand)GetValue(ToFrontCommandProperty); }
            set { SetValue(ToFrontCommandProperty, value); }
        }
        public static readonly DependencyProperty ToBackCommandProperty = DependencyProperty.Register(nameof(ToBackCommand), typeof(ICommand), typeof(FilpControl));
        public ICommand ToBackCommand
        {
            get { return (ICommand)GetValue(ToBackCommandProperty); }
            set { SetValue(ToBackCommandProperty, value); }
        }

        /// <summary>
        /// Changing FilpType starts a flip in the new direction, through the same Filp method the
        /// commands use.
        /// </summary>
        public static readonly DependencyProperty FilpTypeProperty = DependencyProperty.Register(nameof(FilpType), typeof(FilpType), typeof(FilpControl),
            new PropertyMetadata(FilpType.ToFront, (sender, arg) =>
            {
                if (arg.NewValue != null && arg.NewValue != arg.OldValue)
                {
                    var target = sender as FilpControl;
                    target.Filp((FilpType)arg.NewValue);
                }
            }));
        public FilpType FilpType
        {
            get { return (FilpType)GetValue(FilpTypeProperty); }
            set { SetValue(FilpTypeProperty, value); }
        }

        private void FilpControl_Loaded(object sender, RoutedEventArgs e)
        {
            Init();
        }

        public static readonly DependencyProperty IsMaxScreenProperty =
            DependencyProperty.Register(nameof(IsMaxScreen), typeof(bool), typeof(FilpControl), new PropertyMetadata(false));

        /// <summary>
        /// Read only by SetSize during Init, so a change after Loaded does not resize the control.
        /// </summary>
        public  bool IsMaxScreen
        {
            get { return (bool)GetValue(IsMaxScreenProperty); }
            set { SetValue(IsMaxScreenProperty, value); }
        }
        private void Init()
        {
            // Any child count other than two leaves the Grid untouched. The wrappers then stay
            // null, so no flip is possible.
            if (Children.Count != 2)
            {
                return;
            }
            
            // The second child, uis[1], becomes the initial front face and the first child,
            // uis[0], becomes the back.
            var uis = new UIElement[2];//原来的正反界面

            Children.CopyTo(uis, 0);

            // The Grid is cleared before the elements are wrapped, because an element can have
            // only one visual parent.
            Children.Clear();


            //1.创建一个border作为翻转后的正面容器
                frontWarpper = new Border
                {
                Child = uis[1],
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Background = Brushes.Transparent,
            };
            frontWarpper.SizeChanged += (Y, K) =>
            {
            };
            //2.创建一个border作为翻转后的反面容器
            backWarpper = new Border
            {
                Child = uis[0],
                Opacity=0,
                Visibility = Visibility.Hidden,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Center,
                Background = Brushes.Transparent,
                ClipToBounds = false,
                Margin=new Thickness(-20)
            };
            backWarpper.SizeChanged += (Y, K) =>
            {
            };
            //3.创建3d宿主Viewport3D
            Viewport3D viewport3d = Get3DView();
            // The viewport can be built only after both wrappers exist, because its brushes paint
            // their children. It is centred like them so the quad lines up with the flat faces.
            viewport3d.HorizontalAlignment = HorizontalAlignment.Center;
            viewport3d.VerticalAlignment = VerticalAlignment.Center;


            SetSize(viewport3d);
            //4.添加动画
            front2BackStory = new Storyboard()
            {
                Children = new TimelineCollection()
                    {
                        GetShowHideAnimation(viewport3d, 0, 550),
                        GetShowHideAnimation(backWarpper, 500, -1),
                        GetShowHideAnimation(frontWarpper, -1, 50),
                        GetFadeAnimation(frontWarpper,0,-1,50),
                        GetFadeAnimation(backWarpper,1,500,50),

                       GetCameraMoveAnimation(0,0,0.5, 0,0, 1.1,50,250,viewport3d),
                        GetRotateAnimation(0, -180, 0.3, 0.3, 50, 500)
                    }
            };
            // Both storyboards share one timeline, in milliseconds. The outgoing border fades out
            // over 50 and hides at 50, and the viewport shows from 0 to 550. The camera pulls back
            // from z 0.5 to 1.1 between 50 and 300 and returns by 550, and the quad turns between
            // 50 and 550. The incoming border appears at 500 and fades in over 50. The rotation
            // must stay the seventh child, because Filp fetches it at index 6.
            back2FrontStory = new Storyboard()
            {
                Children = new TimelineCollection()
                    {
                       GetShowHideAnimation(viewport3d, 0, 550),
                        GetShowHideAnimation(frontWarpper, 500, -1),
                        GetShowHideAnimation(backWarpper, -1, 50),
                        GetFadeAnimation(backWarpper,0,-1,50),
                        GetFadeAnimation(frontWarpper,1,500,50),

                       GetCameraMoveAnimation(0,0,0.5,0,0,1.1,50,250,viewport3d),
                        GetRotateAnimation(180, 360, 0.3, 0.3, 50, 500)
                    }
            };

            // The viewport is added last so that, while visible, it draws over both flat faces.
            Children.Add(frontWarpper);
            Children.Add(backWarpper);
            Children.Add(viewport3d);


            uis = null;

        }

        /// <summary>
        /// In IsMaxScreen mode the primary screen size is used. Otherwise the larger height and the
        /// larger width of the two faces are taken separately, so faces of 300x200 and 250x240 give
        /// a 300 by 240 viewport, and the Grid itself is then fixed to that size.
        /// </summary>
        private void SetSize(Viewport3D viewport)
        {
            if (IsMaxScreen)
            {
                viewport.Width = System.Windows.SystemParameters.PrimaryScreenWidth;
                viewport.Height = System.Windows.SystemParameters.PrimaryScreenHeight;
            }
            else
            {
                var h = frontWarpper.Child.DesiredSize.Height > backWarpper.Child.DesiredSize.Height ?
                    frontWarpper.Child.DesiredSize.Height : backWarpper.Child.DesiredSize.Height;
                var w = frontWarpper.Child.DesiredSize.Width > backWarpper.Child.DesiredSize.Width ?
                    frontWarpper.Child.DesiredSize.Width : backWarpper.Child.DesiredSize.Width;

                viewport.Height = h;
                viewport.Width = w;
                Console.WriteLine(viewport.Height + "," + viewport.Width);
            }
            this.Width = viewport.Width;
            this.Height = viewport.Height;
        }


    

        /// <summary>
        /// A negative beginTime leaves BeginTime unset, so the fade starts with the storyboard.
        /// With no From value, it fades from whatever opacity the target currently has.
        /// </summary>
        private DoubleAnimation GetFadeAnimation(UIElement target, int toOpacity, int beginTime, int duration)
        {
            var fa = new DoubleAnimation(toOpacity, new TimeSpan(0, 0, 0, 0, duration));
            if (beginTime >= 0)
            {
                fa.BeginTime = TimeSpan.FromMilliseconds(beginTime);
            }
            Storyboard.SetTarget(fa, target);
            Storyboard.SetTargetProperty(fa, new PropertyPath(UIElement.OpacityProperty));
            return fa;
        }
        /// <summary>
        /// AutoReverse makes the camera travel out and back, so the motion lasts twice the given
        /// duration.
        /// </summary>
        private Point3DAnimation GetCameraMoveAnimation(double x1, double y1, double z1, double x2, double y2, double z2, int beginTime, int duration, Viewport3D view)
        {
            var maxMoveAmi = new Point3DAnimation(
              new Point3D(x1, y1, z1),
              new Point3D(x2, y2, z2),
              new TimeSpan(0, 0, 0, 0, duration))
            {
                AutoReverse = true,
                BeginTime = TimeSpan.FromMilliseconds(beginTime),
                DecelerationRatio = 0.3
            };
            Storyboard.SetTarget(maxMoveAmi, view);
            // The path is built from the Camera property and the camera's Position property, so it
            // moves the viewport's current camera.
            Storyboard.SetTargetProperty(maxMoveAmi, new PropertyPath(Viewport3D.CameraProperty + "." + PerspectiveCamera.PositionProperty.Name));
            return maxMoveAmi;
        }
        /// <summary>
        /// The animation names its target instead of holding a reference to it. It resolves only
        /// when the storyboard is begun with a containing object whose name scope holds the
        /// rotation registered in GetSceneVisual3D. HoldEnd keeps the final angle after the flip.
        /// </summary>
        private DoubleAnimation GetRotateAnimation(double fromDegree, double toDegree, double accelerationRatio, double decelerationRatio, int beginTime, int duration)
        {
            var rotateAnimate =
                    new DoubleAnimation(fromDegree,
                        toDegree,
                        new Duration(TimeSpan.FromMilliseconds(duration)),
                        FillBehavior.HoldEnd)
                    {
                        AccelerationRatio = accelerationRatio,
                        DecelerationRatio = decelerationRatio,
                        BeginTime = TimeSpan.FromMilliseconds(beginTime)
                    };
            Storyboard.SetTargetName(rotateAnimate, "AxisAngleRotation3D");
            Storyboard.SetTargetProperty(rotateAnimate, new PropertyPath(AxisAngleRotation3D.AngleProperty));
            return rotateAnimate;
        }
        private Viewport3D Get3DView()
        {
            // The camera sits 0.5 units in front of the unit quad with a 90 degree field of view.
            // Since tan 45 is 1, the visible half-width at that distance is 0.5, so the quad
            // exactly fills the viewport width. Pulling the camera back to 1.1 shrinks the quad to
            // about 45 percent of the width.
            Viewport3D viewport = new Viewport3D()
            {
                Camera = new PerspectiveCamera(new Point3D(0, 0, 0.5), new Vector3D(0, 0, -1), new Vector3D(0, 1, 0), 90),
                Visibility = Visibility.Hidden
            }; ;

            viewport.Children.Add(GetLightVisual3D());
            viewport.Children.Add(GetSceneVisual3D(frontWarpper, backWarpper));
            return viewport;
        }
        //获取模型
        private ModelVisual3D GetLightVisual3D()
        {
            // A grey directional light shines along -z, the same direction the camera looks, and a
            // brighter grey ambient light is added to it.
            Model3DGroup group = new Model3DGroup();
            group.Children.Add(new DirectionalLight(Color.FromRgb(68, 68, 68), new Vector3D(0, 0, -1)));
            group.Children.Add(new AmbientLight(Color.FromRgb(187, 187, 187)));
            return new ModelVisual3D() { Content = group };
        }
        //获取模型
        private ModelVisual3D GetSceneVisual3D(Border frontElement, Border backElement)
        {
            // Two triangles, 0-1-2 and 2-3-0, form a unit square at z 0 centred on the origin.
            // Their counter-clockwise winding seen from +z makes Material the face toward the
            // camera and BackMaterial the face seen after a 180 degree turn. The texture
            // coordinates put v 0 at the top, matching brush space, so the content is upright.
            var MeshGeometry3D = new MeshGeometry3D
            {
                TriangleIndices = new Int32Collection(new int[] { 0, 1, 2, 2, 3, 0 }),
                TextureCoordinates = new PointCollection(new Point[] { new Point(0, 1), new Point(1, 1), new Point(1, 0), new Point(0, 0) }),
                Positions = new Point3DCollection(new Point3D[]{
                    new Point3D(-0.5,-0.5,0),
                    new Point3D(0.5,-0.5,0),
                    new Point3D(0.5,0.5,0),
                    new Point3D(-0.5,0.5,0)
                })
            };

            // Each brush paints its face's child element live. The back brush is mirrored about
            // its horizontal centre so that, seen from behind, it reads left to right instead of
            // reversed.
            VisualBrush frontBursh = new VisualBrush(frontElement.Child)
            {
                Stretch = Stretch.Uniform,
            }, backBrush = new VisualBrush(backElement.Child)
            {
                Stretch = Stretch.Uniform,
                RelativeTransform = new ScaleTransform(-1, 1, 0.5, 0)
            };
            AxisAngleRotation3D rotate = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
            // Registers the rotation in this control's name scope under the name that
            // GetRotateAnimation targets.
            this.RegisterName("AxisAngleRotation3D", rotate);
            GeometryModel3D geometry = new GeometryModel3D()
            {
                Geometry = MeshGeometry3D,
                Material = new DiffuseMaterial(frontBursh),
                BackMaterial = new DiffuseMaterial(backBrush),
                Transform = new RotateTransform3D(rotate)
            };
            return new ModelVisual3D() { Content = geometry };

        }

   


        /// <summary>
        /// A negative time skips that key frame. GetShowHideAnimation(viewport3d, 0, 550) shows the
        /// viewport at 0 and hides it at 550, while a show time of -1 only hides.
        /// </summary>
        private ObjectAnimationUsingKeyFrames GetShowHideAnimation(UIElement element, int showTime, int hideTime)
        {
            var ani = new ObjectAnimationUsingKeyFrames();

            Storyboard.SetTarget(ani, element);
            Storyboard.SetTargetProperty(ani, new PropertyPath(UIElement.VisibilityProperty));
            if (showTime >= 0)
            {
                ani.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Visible, TimeSpan.FromMilliseconds(showTime)));
            }

            if (hideTime >= 0)
            {
                ani.KeyFrames.Add(new DiscreteObjectKeyFrame(Visibility.Hidden, TimeSpan.FromMilliseconds(hideTime)));
            }
            return ani;
        }


        public static readonly DependencyProperty FilpEndActionProperty = DependencyProperty.Register(nameof(FilpEndCommand), typeof(ICommand), typeof(FilpControl));

        public ICommand FilpEndCommand
        {
            get { return (ICommand)GetValue(FilpEndActionProperty); }
            set { SetValue(FilpEndActionProperty, value); }
        }


        /// <summary>
        /// FilpType picks only the spin direction. Which storyboard runs depends on whether the
        /// front wrapper is still opaque, so every call moves to the other face. With the front
        /// showing, ToFront turns 0 to 180 and ToBack turns 0 to -180; with the back showing,
        /// ToFront turns 180 to 360 and ToBack turns 180 to 0.
        /// </summary>
        public void Filp(FilpType FilpType)
        {
            Storyboard sto = null;

            var vpRotate = default(DoubleAnimation);
            var from = 0d;
            var to = 180d;
            // There is nothing to animate until Init has built the wrappers.
            if (frontWarpper == null)
            {
                return;
            }

            // A front opacity of 0 means the last flip faded the front out, so the back is
            // currently showing.
            if (frontWarpper.Opacity != 0)
            {
                sto = front2BackStory;

            }
            else
            {
                from = 180d;
                sto = back2FrontStory;
            }
            vpRotate = (DoubleAnimation)sto.Children[6];

            if (FilpType == FilpType.ToBack)
            {
                to = -180;
            }
            vpRotate.From = from;
            vpRotate.To = from + to;

            // Removing the handler before adding it keeps a single Completed subscription on each
            // reused storyboard, so FilpEndCommand runs once per flip.
            sto.Completed -= Target_Completed;
            sto.Completed += Target_Completed;
            // Beginning with this control as the containing object lets the rotation animation
            // resolve its target name.
            sto.Begin(this);
        }

        /// <summary>
        /// Executes FilpEndCommand with a null parameter, or does nothing when it is unset.
        /// </summary>
        void Target_Completed(object sender, EventArgs e)
        {
            FilpEndCommand?.Execute(null);
        }

        /// <summary>
        /// Set by Init. A null frontWarpper tells Filp that the flip was never set up.
        /// </summary>
        Border frontWarpper;
        Border backWarpper;
    }


}
