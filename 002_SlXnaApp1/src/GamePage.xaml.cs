/*
 * Runs a tap-driven sliding-tile puzzle on a Windows Phone page that hosts XNA rendering, with two
 * boards: a 3×3 grid with one extra cell below its lower-left corner, and a 3×4 grid. Each board
 * cell is a Texture2D field, and the board state is just which loaded texture each field currently
 * holds; moves and shuffles exchange two fields through ChangePT, and the blank tile is recognised
 * by its Name "baby10". OnNavigatedTo loads and names the textures, places the blanks, shuffles
 * and starts a GameTimer. The timer's Update handler sends taps to the collision method for the
 * current Level and then checks for a solved board, and its Draw handler paints that Level's
 * board. Solving level one moves play to level two, and solving level two returns to a reshuffled
 * level one with the counters cleared.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Content;


namespace SlXnaApp1
{
    public partial class GamePage : PhoneApplicationPage
    {
        /// <summary>
        /// Half-size of the square built around each tap. At zero the tap box is a single point, so
        /// a tap lying exactly on an edge shared by two cells intersects both boxes and goes to
        /// whichever cell is tested first.
        /// </summary>
        private const float TAP_TOLERANCE = 0f;
        ContentManager contentManager; 
        GameTimer timer;
        SpriteBatch spriteBatch; 
        /// <summary>
        /// Scratch slot used only by ChangePT to hold one reference while two fields trade
        /// textures; its value means nothing between calls.
        /// </summary>
        Texture2D ptTexture ;
        /// <summary>
        /// Level-one board: field N is drawn at PositionN, so the texture a field holds is the tile
        /// shown in that cell. ptTexture0 is never swapped and is drawn at Position0.
        /// </summary>
        Texture2D ptTexture0;//方阵位置0
        Texture2D ptTexture1;
        Texture2D ptTexture2;
        Texture2D ptTexture3;
        Texture2D ptTexture4;
        Texture2D ptTexture5;
        Texture2D ptTexture6;
        Texture2D ptTexture7;
        Texture2D ptTexture8;
        Texture2D ptTexture9;
        Texture2D ptTexture10;//位置10
        /// <summary>
        /// Level-two board: ptTexture121 to ptTexture129 are drawn at Position1 to Position9,
        /// ptTexture1210 at Position10, ptTexture1211 and ptTexture1212 at Position1211 and
        /// Position1212. ptTexture120 is drawn at Position0 and is never swapped.
        /// </summary>
        Texture2D ptTexture121;//12
        Texture2D ptTexture122;
        Texture2D ptTexture123;//12
        Texture2D ptTexture124;
        Texture2D ptTexture125;
        Texture2D ptTexture126;//12
        Texture2D ptTexture127;//12
        Texture2D ptTexture128;
        Texture2D ptTexture129;
        Texture2D ptTexture1210;//12    
        Texture2D ptTexture120;//12
        Texture2D ptTexture1211;
        Texture2D ptTexture1212;
        /// <summary>
        /// Drawn in both levels at Position11 and Position12; a tap on the Position11 cell
        /// reshuffles the current board.
        /// </summary>
        Texture2D newgameT2D;//新游戏
        Texture2D gametextT2D;//游戏循环
        /// <summary>
        /// Taps that landed on a board cell since the last reset, shown over the gametext image. It
        /// rises even when the tapped tile has no blank neighbour and so does not move.
        /// </summary>
        int RunCount;//计数
        /// <summary>
        /// Selects the board: 1 for the 3×3-plus-one board, 2 for the 3×4 board; OnUpdate and
        /// OnDraw switch on it to pick handlers and sprites.
        /// </summary>
        int Level;//关数
        /// <summary>
        /// Seconds accumulated from the timer's elapsed time, drawn truncated to whole seconds.
        /// </summary>
        float Timef;//计时
        Random rnd = new Random();
        SpriteFont font, fonttext;
        KeyboardState currentKeyboardState;
        KeyboardState previousKeyboardState;
        GamePadState currentGamePadState;
        GamePadState previousGamePadState;
        /// <summary>
        /// Cells are 160 by 160 pixels, in columns at x = 0, 160, 320 and rows at y = 0, 160, 320,
        /// 480, 640; Position1 to Position9 form the 3×3 grid in reading order.
        /// </summary>
        Vector2 Position1 = new Vector2(0f, 0f);
        Vector2 Position2 = new Vector2(160f, 0f);
        Vector2 Position3 = new Vector2(320f, 0f);
        Vector2 Position4 = new Vector2(0f, 160f);
        Vector2 Position5 = new Vector2(160f, 160f);
        Vector2 Position6 = new Vector2(320f, 160f);
        Vector2 Position7 = new Vector2(0f, 320f);
        Vector2 Position8 = new Vector2(160f, 320f);
        Vector2 Position9 = new Vector2(320f, 320f);
        /// <summary>
        /// Row four, left column: the extra cell of level one and cell 10 of level two.
        /// </summary>
        Vector2 Position10 = new Vector2(0f, 480f);
      
        /// <summary>
        /// Row four, middle and right columns, used only by the level-two board.
        /// </summary>
        Vector2 Position1211 = new Vector2(160f, 480f);//12
        Vector2 Position1212 = new Vector2(320f, 480f);//12        
        /// <summary>
        /// Row five holds no tiles: Position0 on the right shows the texture that is never swapped,
        /// Position11 in the middle the new-game image and Position12 on the left the counters.
        /// </summary>
        Vector2 Position0 = new Vector2(320f, 640f);
        Vector2 Position11 = new Vector2(160f, 640f); 
        Vector2 Position12 = new Vector2(0f, 640f);
        // Constructor
        public GamePage()
        {
            InitializeComponent();
            //ContentManager and Sprite font loaded (See OnNavigatedTo)

            //Get a handle to the shared content manager
            contentManager = (Application.Current as App).Content;

            // Create a timer for this page
            timer = new GameTimer();
            // 333333 ticks of 100 ns is about 33.3 ms, so Update is raised about 30 times per
            // second.
            timer.UpdateInterval = TimeSpan.FromTicks(333333);
            // Both handlers are attached once here; the timer raises them only between Start in
            // OnNavigatedTo and Stop in OnNavigatedFrom.
            timer.Update += OnUpdate;
            timer.Draw += OnDraw;

            // Start listening for gestures (this is overkill)
            TouchPanel.EnabledGestures = GestureType.Tap;
            
        }

        // Event handler for when the page is navigated to
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Sharing mode gives this page XNA rendering on the shared graphics device; it is
            // switched on before the SpriteBatch is created on that device and before the timer
            // can draw.
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(true);
            // The batch is created on each visit and disposed in OnNavigatedFrom.
            spriteBatch = new SpriteBatch(SharedGraphicsDeviceManager.Current.GraphicsDevice);
            ptTexture0 = contentManager.Load<Texture2D>("baby00");
            ptTexture1 = contentManager.Load<Texture2D>("baby01");
            ptTexture2 = contentManager.Load<Texture2D>("baby02");
            ptTexture3 = contentManager.Load<Texture2D>("baby03");
            ptTexture4 = contentManager.Load<Texture2D>("baby04");
            ptTexture5 = contentManager.Load<Texture2D>("baby05");
            ptTexture6 = contentManager.Load<Texture2D>("baby06");
            ptTexture7 = contentManager.Load<Texture2D>("baby07");
            ptTexture8 = contentManager.Load<Texture2D>("baby08");
            ptTexture9 = contentManager.Load<Texture2D>("baby09");
            ptTexture10 = contentManager.Load<Texture2D>("baby10");
            ptTexture120 = contentManager.Load<Texture2D>("baby1200");
            ptTexture121 = contentManager.Load<Texture2D>("baby1201");
            ptTexture122 = contentManager.Load<Texture2D>("baby1202");
            ptTexture123 = contentManager.Load<Texture2D>("baby1203");
            ptTexture124 = contentManager.Load<Texture2D>("baby1204");
            ptTexture125 = contentManager.Load<Texture2D>("baby1205");
            ptTexture126 = contentManager.Load<Texture2D>("baby1206");
            ptTexture127 = contentManager.Load<Texture2D>("baby1207");
            ptTexture128 = contentManager.Load<Texture2D>("baby1208");
            ptTexture129 = contentManager.Load<Texture2D>("baby1209");
            ptTexture1210 = contentManager.Load<Texture2D>("baby1210");
            ptTexture1211 = contentManager.Load<Texture2D>("baby1211");
            // The level-two blank reuses the "baby10" asset. A ContentManager returns its cached
            // copy for a repeated asset name, so this field and ptTexture10 start out as one
            // texture object sharing one Name.
            ptTexture1212 = contentManager.Load<Texture2D>("baby10");
            newgameT2D = contentManager.Load<Texture2D>("newgame");
            gametextT2D = contentManager.Load<Texture2D>("gametext"); 
            // Names are set by hand because blank detection and both solved checks compare Name
            // strings; ptTexture0, ptTexture120 and the two button images get no name because no
            // code compares them.
            ptTexture0.Name = "baby00";
            ptTexture1.Name = "baby01";
            ptTexture2.Name = "baby02";
            ptTexture3.Name = "baby03";
            ptTexture4.Name = "baby04";
            ptTexture5.Name = "baby05";
            ptTexture6.Name = "baby06";
            ptTexture7.Name = "baby07";
            ptTexture8.Name = "baby08";
            ptTexture9.Name = "baby09";
            ptTexture10.Name = "baby10";
            ptTexture121.Name = "baby1201";
            ptTexture122.Name = "baby1202";
            ptTexture123.Name = "baby1203";
            ptTexture124.Name = "baby1204";
            ptTexture125.Name = "baby1205";
            ptTexture126.Name = "baby1206";
            ptTexture127.Name = "baby1207";
            ptTexture128.Name = "baby1208";
            ptTexture129.Name = "baby1209";
            ptTexture1210.Name = "baby1210";
            ptTexture1211.Name = "baby1211";
            ptTexture1212.Name = "baby10";
            // Level and RunCount are reset on every navigation to the page; Timef is not touched
            // here.
            RunCount = 0;
            Level = 1;
            // Moves the level-one blank from cell 10 into cell 7, leaving "baby07" in cell 10; the
            // next call likewise puts the level-two blank in cell 11 and "baby1211" in cell 12.
            ChangePT(ref ptTexture7, ref ptTexture10);//初始化各个位置下得到的位置
            ChangePT(ref ptTexture1211, ref ptTexture1212);
          
            // Four random pair swaps per board; for i = 4, rnd.Next(4, 10) returns 4 to 9, so
            // later passes draw from fewer cases. No level-one swap involves ptTexture10, so level
            // one starts unsolved with "baby07" still in cell 10.
            for (int i = 1; i < 5; i++)
            {
                ShowPic_onTime(i);//初始化各位置得到的素材
                ShowPic_onTime12(i);
            }
            // Fonts load before timer.Start because OnDraw uses both on its first call.
            font = contentManager.Load<SpriteFont>("gameFont");
            fonttext = contentManager.Load<SpriteFont>("gameFontText");
            // Starting the timer last means the first Update and Draw see loaded textures, set
            // names and shuffled boards.
            timer.Start();            

            base.OnNavigatedTo(e);
        }

        // Event handler for when the page is navigated away from
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // The timer stops first so no Update or Draw runs against the SpriteBatch disposed
            // below.
            timer.Stop();
            SharedGraphicsDeviceManager.Current.GraphicsDevice.SetSharingMode(false);
            spriteBatch.Dispose();

            base.OnNavigatedFrom(e);
        }

        // Allows the page to run logic such as updating the world and handling input.
        private void OnUpdate(object sender, GameTimerEventArgs e)
        {
            // Time accrues on every update, whether or not a move is made.
            Timef += (float)e.ElapsedTime.TotalSeconds;
            previousGamePadState = currentGamePadState;
            previousKeyboardState = currentKeyboardState;
            // Process touch input

            while (TouchPanel.IsGestureAvailable)
            {
                // Only Tap is enabled, so each queued gesture is a tap; the loop drains the queue
                // and handles each tap once, in the order they occurred.
                GestureSample gesture = TouchPanel.ReadGesture();
                switch (gesture.GestureType)
                {
                    case GestureType.Tap:
                        // The same screen point maps to a different board depending on Level.
                        switch (Level)
                        {
                            case 1: CheckForTouchCollision(gesture.Position); break;//gamepage9
                            case 2: CheckForTouchCollision12(gesture.Position); break;//gamepage12   
                            
                        }
                        

                        break;
                }
            }            
            // Update game logic
            switch (Level)
            {
                // The solved check runs after input, so a winning tap is detected in the same
                // update.
                case 1: IsGameOver9(); break;//gamepage9
                case 2: IsGameOver12(); break;//gamepage12
            }

        }
        /// <summary>
        /// Level one counts as solved when cell 10 holds the blank and each cell 1 to 9 holds its
        /// own "baby0N" texture.
        /// </summary>
        void IsGameOver9()
        {
            if (ptTexture10.Name == "baby10" && ptTexture1.Name == "baby01" && ptTexture2.Name == "baby02" && ptTexture3.Name == "baby03" && ptTexture4.Name == "baby04" && ptTexture5.Name == "baby05" && ptTexture6.Name == "baby06" && ptTexture7.Name == "baby07" && ptTexture8.Name == "baby08" && ptTexture9.Name == "baby09")
            {  
                MessageBox.Show("恭喜你过关"); 
              
                // Putting the blank back in cell 7 leaves level one unsolved, so this check does
                // not fire again when play returns to Level 1. RunCount and Timef carry on into
                // level two.
                ChangePT(ref ptTexture7, ref ptTexture10);//初始化各个位置下得到的位置
                Level = 2;
            }
        }
        /// <summary>
        /// Level two counts as solved when cell 12 (ptTexture1212) holds the blank and every other
        /// cell holds its own "baby12NN" texture.
        /// </summary>
        void IsGameOver12()
        {
            if (ptTexture121.Name == "baby1201" && ptTexture122.Name == "baby1202" 
                && ptTexture1212.Name == "baby10" 
                && ptTexture123.Name == "baby1203" && ptTexture124.Name == "baby1204" 
                && ptTexture125.Name == "baby1205" && ptTexture126.Name == "baby1206" 
                && ptTexture127.Name == "baby1207" && ptTexture128.Name == "baby1208" 
                && ptTexture129.Name == "baby1209" && ptTexture1210.Name == "baby1210" 
                && ptTexture1211.Name == "baby1211")
            { 
                MessageBox.Show("恭喜你过关"); 
                // Swaps the blank back into cell 11, the starting layout for level two. The
                // level-two board is not reshuffled, so the next visit to level two starts one tap
                // on cell 12 away from solved.
                ChangePT(ref ptTexture1211, ref ptTexture1212);//初始化各个位置下得到的位置
                // Only the level-one shuffle runs here, so level one restarts from a new random
                // layout.
                for (int i = 1; i < 5; i++)
                {
                    ShowPic_onTime(i);//初始化各位置得到的素材
                }
                Level = 1;
                RunCount = 0;
                Timef = 0;
            }
        }
        /// <summary>
        /// 相应位置出现某个图片-9宫格样式
        /// </summary>
        /// <param name="nextnum">出现位置的范围nextnum~9</param>
        void ShowPic_onTime(int nextnum)
        {
            // rnd.Next(nextnum, 10) yields nextnum through 9, and each value exchanges one fixed
            // pair of cells whether or not either holds the blank. For example, 3 exchanges cells
            // 3 and 7, which moves the blank when it sits in cell 7, as it does right after
            // OnNavigatedTo.
            switch (rnd.Next(nextnum, 10))
            {
                case 1: ChangePT(ref ptTexture1, ref ptTexture9); break;
                case 2: ChangePT(ref ptTexture2, ref ptTexture8); break;
                case 3: ChangePT(ref ptTexture3, ref ptTexture7); break;
                case 4: ChangePT(ref ptTexture4, ref ptTexture6); break;
                case 5: ChangePT(ref ptTexture5, ref ptTexture8); break;
                case 6: ChangePT(ref ptTexture6, ref ptTexture4); break;
                case 7: ChangePT(ref ptTexture7, ref ptTexture3); break;
                case 8: ChangePT(ref ptTexture8, ref ptTexture2); break;
                case 9: ChangePT(ref ptTexture9, ref ptTexture1); break;
            }
        }
        /// <summary>
        /// Level-two counterpart of ShowPic_onTime with its own pair table; cases 7 to 9 reach the
        /// bottom-row cells 10 to 12.
        /// </summary>
        void ShowPic_onTime12(int nextnum)
        {
            switch (rnd.Next(nextnum, 10))
            {
                case 1: ChangePT(ref ptTexture121, ref ptTexture129); break;
                case 2: ChangePT(ref ptTexture122, ref ptTexture128); break;
                case 3: ChangePT(ref ptTexture123, ref ptTexture127); break;
                case 4: ChangePT(ref ptTexture124, ref ptTexture126); break;
                case 5: ChangePT(ref ptTexture125, ref ptTexture128); break;
                case 6: ChangePT(ref ptTexture126, ref ptTexture127); break;
                case 7: ChangePT(ref ptTexture127, ref ptTexture1210); break;
                case 8: ChangePT(ref ptTexture128, ref ptTexture1211); break;
                case 9: ChangePT(ref ptTexture129, ref ptTexture1212); break;
            }
        }
        /// <summary>
        /// Exchanges the references held by two fields through the ptTexture slot. Because both
        /// parameters are ref, the caller's fields themselves change, which is what moves a tile
        /// between cells; the order of the two arguments does not affect the result.
        /// </summary>
        void ChangePT(ref Texture2D pt1, ref Texture2D pt2)
        {
            ptTexture = pt1;
            pt1 = pt2;
            pt2 = ptTexture;
        }
        /// <summary>
        /// Level-one tap handler: cells are tested in a fixed order, and the first cell whose box
        /// contains the tap handles it and returns. The tapped tile moves only if a neighbouring
        /// cell holds the blank; exactly one level-one field is named "baby10", and after a swap
        /// the neighbour holds the tapped tile, so at most one check per cell swaps.
        /// </summary>
        private void CheckForTouchCollision(Vector2 position)//各个位置的关系
        {
            // With TAP_TOLERANCE at zero, both corners equal the tap point.
            BoundingBox touchTap = new BoundingBox(
            new Vector3(position.X - TAP_TOLERANCE,
                    position.Y - TAP_TOLERANCE, 0),
            new Vector3(position.X + TAP_TOLERANCE,
                    position.Y + TAP_TOLERANCE, 0));

            // Each cell box spans PositionN to PositionN + 160 on both axes; z is zero throughout,
            // so only x and y decide the hit.
            BoundingBox box1 = new BoundingBox(
                new Vector3(Position1.X, Position1.Y, 0),
                new Vector3(Position1.X + 160, Position1.Y + 160, 0));
            if (box1.Intersects(touchTap))
            {
                // Counted before the move test, so a tap on a tile with no blank neighbour still
                // counts.
                RunCount++;
                // Cell 1 neighbours only cells 2 and 4.
                if (ptTexture2.Name == "baby10")
                    ChangePT(ref ptTexture1, ref ptTexture2);
                if (ptTexture4.Name == "baby10")
                    ChangePT(ref ptTexture1, ref ptTexture4);
                // Returning after a match stops later boxes from being tested, so a point on a
                // shared edge is handled by one cell only.
                return;
            }
            BoundingBox box2 = new BoundingBox(
                  new Vector3(Position2.X, Position2.Y, 0),
                  new Vector3(Position2.X + 160, Position2.Y + 160, 0));
            if (box2.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture1.Name == "baby10")
                    ChangePT(ref ptTexture2, ref ptTexture1);
                if (ptTexture3.Name == "baby10")
                    ChangePT(ref ptTexture2, ref ptTexture3);
                if (ptTexture5.Name == "baby10")
                    ChangePT(ref ptTexture2, ref ptTexture5);
                return;
            }
            BoundingBox box3 = new BoundingBox(
                  new Vector3(Position3.X, Position3.Y, 0),
                  new Vector3(Position3.X + 160, Position3.Y + 160, 0));
            if (box3.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture2.Name == "baby10")
                    ChangePT(ref ptTexture3, ref ptTexture2);
                if (ptTexture6.Name == "baby10")
                    ChangePT(ref ptTexture3, ref ptTexture6);
                return;
            }
            BoundingBox box4 = new BoundingBox(
                new Vector3(Position4.X, Position4.Y, 0),
                new Vector3(Position4.X + 160, Position4.Y + 160, 0));
            if (box4.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture1.Name == "baby10")
                    ChangePT(ref ptTexture4, ref ptTexture1);
                if (ptTexture5.Name == "baby10")
                    ChangePT(ref ptTexture4, ref ptTexture5);
                if (ptTexture7.Name == "baby10")
                    ChangePT(ref ptTexture4, ref ptTexture7);
                return;
            }
            BoundingBox box5 = new BoundingBox(
                new Vector3(Position5.X, Position5.Y, 0),
                new Vector3(Position5.X + 160, Position5.Y + 160, 0));
            if (box5.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture2.Name == "baby10")
                    ChangePT(ref ptTexture5, ref ptTexture2);
                if (ptTexture4.Name == "baby10")
                    ChangePT(ref ptTexture5, ref ptTexture4);
                if (ptTexture6.Name == "baby10")
                    ChangePT(ref ptTexture5, ref ptTexture6);
                if (ptTexture8.Name == "baby10")
                    ChangePT(ref ptTexture5, ref ptTexture8);
                return;
            }
            BoundingBox box6 = new BoundingBox(
                  new Vector3(Position6.X, Position6.Y, 0),
                  new Vector3(Position6.X + 160, Position6.Y + 160, 0));
            if (box6.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture3.Name == "baby10")
                    ChangePT(ref ptTexture6, ref ptTexture3);
                if (ptTexture5.Name == "baby10")
                    ChangePT(ref ptTexture6, ref ptTexture5);
                if (ptTexture9.Name == "baby10")
                    ChangePT(ref ptTexture6, ref ptTexture9);
                return;
            }
            BoundingBox box7 = new BoundingBox(
            new Vector3(Position7.X, Position7.Y, 0),
            new Vector3(Position7.X + 160, Position7.Y + 160, 0));
            if (box7.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture4.Name == "baby10")
                    ChangePT(ref ptTexture7, ref ptTexture4);
                if (ptTexture8.Name == "baby10")
                    ChangePT(ref ptTexture7, ref ptTexture8);
                if (ptTexture10.Name == "baby10")
                    ChangePT(ref ptTexture7, ref ptTexture10);
                return;
            }
            BoundingBox box8 = new BoundingBox(
                  new Vector3(Position8.X, Position8.Y, 0),
                  new Vector3(Position8.X + 160, Position8.Y + 160, 0));
            if (box8.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture7.Name == "baby10")
                    ChangePT(ref ptTexture8, ref ptTexture7);
                if (ptTexture5.Name == "baby10")
                    ChangePT(ref ptTexture8, ref ptTexture5);
                if (ptTexture9.Name == "baby10")
                    ChangePT(ref ptTexture8, ref ptTexture9);
                return;
            }
            BoundingBox box9 = new BoundingBox(
             new Vector3(Position9.X, Position9.Y, 0),
             new Vector3(Position9.X + 160, Position9.Y + 160, 0));
            if (box9.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture8.Name == "baby10")
                    ChangePT(ref ptTexture9, ref ptTexture8);
                if (ptTexture6.Name == "baby10")
                    ChangePT(ref ptTexture9, ref ptTexture6);
                return;
            }
            // Cell 10 sits under cell 7 and touches no other board cell.
            BoundingBox box10 = new BoundingBox(
            new Vector3(Position10.X, Position10.Y, 0),
            new Vector3(Position10.X + 160, Position10.Y + 160, 0));
            if (box10.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture7.Name == "baby10")
                   ChangePT(ref ptTexture10, ref ptTexture7);
                return;
            }
            // The new-game cell reruns the same four shuffle passes as OnNavigatedTo and clears
            // RunCount and Timef. Taps at Position0, Position12, Position1211 or Position1212
            // match no box on this board and do nothing.
            BoundingBox box11 = new BoundingBox(
              new Vector3(Position11.X, Position11.Y, 0),
              new Vector3(Position11.X + 160, Position11.Y + 160, 0));
            if (box11.Intersects(touchTap))
            {
                for (int i = 1; i < 5; i++)
                {
                    ShowPic_onTime(i);
                }
                RunCount = 0;
                Timef = 0;
            }
          
        }
        /// <summary>
        /// Level-two tap handler with the same first-match, single-swap scheme as
        /// CheckForTouchCollision, on a 3×4 grid whose bottom row is cells 10, 11 and 12.
        /// </summary>
        private void CheckForTouchCollision12(Vector2 position)//各个位置的关系
        {
            BoundingBox touchTap = new BoundingBox(
            new Vector3(position.X - TAP_TOLERANCE,
                    position.Y - TAP_TOLERANCE, 0),
            new Vector3(position.X + TAP_TOLERANCE,
                    position.Y + TAP_TOLERANCE, 0));

            BoundingBox box1 = new BoundingBox(
                new Vector3(Position1.X, Position1.Y, 0),
                new Vector3(Position1.X + 160, Position1.Y + 160, 0));
            if (box1.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture122.Name == "baby10")
                    ChangePT(ref ptTexture121, ref ptTexture122);
                if (ptTexture124.Name == "baby10")
                    ChangePT(ref ptTexture121, ref ptTexture124);
                return;
            }
            BoundingBox box2 = new BoundingBox(
                  new Vector3(Position2.X, Position2.Y, 0),
                  new Vector3(Position2.X + 160, Position2.Y + 160, 0));
            if (box2.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture121.Name == "baby10")
                    ChangePT(ref ptTexture122, ref ptTexture121);
                if (ptTexture123.Name == "baby10")
                    ChangePT(ref ptTexture122, ref ptTexture123);
                if (ptTexture125.Name == "baby10")
                    ChangePT(ref ptTexture122, ref ptTexture125);
                return;
            }
            BoundingBox box3 = new BoundingBox(
                  new Vector3(Position3.X, Position3.Y, 0),
                  new Vector3(Position3.X + 160, Position3.Y + 160, 0));
            if (box3.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture122.Name == "baby10")
                    ChangePT(ref ptTexture123, ref ptTexture122);
                if (ptTexture126.Name == "baby10")
                    ChangePT(ref ptTexture123, ref ptTexture126);
                return;
            }
            BoundingBox box4 = new BoundingBox(
                new Vector3(Position4.X, Position4.Y, 0),
                new Vector3(Position4.X + 160, Position4.Y + 160, 0));
            if (box4.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture121.Name == "baby10")
                    ChangePT(ref ptTexture124, ref ptTexture121);
                if (ptTexture125.Name == "baby10")
                    ChangePT(ref ptTexture124, ref ptTexture125);
                if (ptTexture127.Name == "baby10")
                    ChangePT(ref ptTexture124, ref ptTexture127);
                return;
            }
            BoundingBox box5 = new BoundingBox(
                new Vector3(Position5.X, Position5.Y, 0),
                new Vector3(Position5.X + 160, Position5.Y + 160, 0));
            if (box5.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture122.Name == "baby10")
                    ChangePT(ref ptTexture125, ref ptTexture122);
                if (ptTexture124.Name == "baby10")
                    ChangePT(ref ptTexture125, ref ptTexture124);
                if (ptTexture126.Name == "baby10")
                    ChangePT(ref ptTexture125, ref ptTexture126);
                if (ptTexture128.Name == "baby10")
                    ChangePT(ref ptTexture125, ref ptTexture128);
                return;
            }
            BoundingBox box6 = new BoundingBox(
                  new Vector3(Position6.X, Position6.Y, 0),
                  new Vector3(Position6.X + 160, Position6.Y + 160, 0));
            if (box6.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture123.Name == "baby10")
                    ChangePT(ref ptTexture126, ref ptTexture123);
                if (ptTexture125.Name == "baby10")
                    ChangePT(ref ptTexture126, ref ptTexture125);
                if (ptTexture129.Name == "baby10")
                    ChangePT(ref ptTexture126, ref ptTexture129);
                return;
            }
            BoundingBox box7 = new BoundingBox(
            new Vector3(Position7.X, Position7.Y, 0),
            new Vector3(Position7.X + 160, Position7.Y + 160, 0));
            if (box7.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture124.Name == "baby10")
                    ChangePT(ref ptTexture127, ref ptTexture124);
                if (ptTexture128.Name == "baby10")
                    ChangePT(ref ptTexture127, ref ptTexture128);
                if (ptTexture1210.Name == "baby10")
                    ChangePT(ref ptTexture127, ref ptTexture1210);
                return;
            }
            BoundingBox box8 = new BoundingBox(
                  new Vector3(Position8.X, Position8.Y, 0),
                  new Vector3(Position8.X + 160, Position8.Y + 160, 0));
            if (box8.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture127.Name == "baby10")
                    ChangePT(ref ptTexture128, ref ptTexture127);
                if (ptTexture125.Name == "baby10")
                    ChangePT(ref ptTexture128, ref ptTexture125);
                if (ptTexture129.Name == "baby10")
                    ChangePT(ref ptTexture128, ref ptTexture129);
                if (ptTexture1211.Name == "baby10")
                    ChangePT(ref ptTexture128, ref ptTexture1211);
                return;
            }
            BoundingBox box9 = new BoundingBox(
             new Vector3(Position9.X, Position9.Y, 0),
             new Vector3(Position9.X + 160, Position9.Y + 160, 0));
            if (box9.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture128.Name == "baby10")
                    ChangePT(ref ptTexture129, ref ptTexture128);
                if (ptTexture126.Name == "baby10")
                    ChangePT(ref ptTexture129, ref ptTexture126);
                if (ptTexture1212.Name == "baby10")
                    ChangePT(ref ptTexture129, ref ptTexture1212);
                return;
            }
            BoundingBox box10 = new BoundingBox(
            new Vector3(Position10.X, Position10.Y, 0),
            new Vector3(Position10.X + 160, Position10.Y + 160, 0));
            if (box10.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture127.Name == "baby10")
                    ChangePT(ref ptTexture1210, ref ptTexture127); 
                if (ptTexture1211.Name == "baby10")
                    ChangePT(ref ptTexture1210, ref ptTexture1211);
                return;
            }
            // Cell 11 neighbours cells 10, 12 and 8; these calls name the neighbour first, which
            // ChangePT treats the same.
            BoundingBox box1211 = new BoundingBox(
            new Vector3(Position1211.X, Position1211.Y, 0),
            new Vector3(Position1211.X + 160, Position1211.Y + 160, 0));
            if (box1211.Intersects(touchTap))
            {
                RunCount++;
                // When cell 10 holds the blank, the swap moves the tapped cell-11 tile into cell
                // 10 and the blank into cell 11.
                if (ptTexture1210.Name == "baby10")
                    ChangePT(ref ptTexture1210, ref ptTexture1211);
                if (ptTexture1212.Name == "baby10")
                    ChangePT(ref ptTexture1212, ref ptTexture1211);
                if (ptTexture128.Name == "baby10")
                    ChangePT(ref ptTexture128, ref ptTexture1211);
                return;
            }
            // Cell 12 neighbours cells 11 and 9.
            BoundingBox box1212 = new BoundingBox(
            new Vector3(Position1212.X, Position1212.Y, 0),
            new Vector3(Position1212.X + 160, Position1212.Y + 160, 0));
            if (box1212.Intersects(touchTap))
            {
                RunCount++;
                if (ptTexture1211.Name == "baby10")
                    ChangePT(ref ptTexture1211, ref ptTexture1212);
                if (ptTexture129.Name == "baby10")
                    ChangePT(ref ptTexture1212, ref ptTexture129);
                return;
            }
            // Here the new-game cell reshuffles the level-two board but leaves RunCount and Timef
            // as they are.
            BoundingBox box11 = new BoundingBox(
              new Vector3(Position11.X, Position11.Y, 0),
              new Vector3(Position11.X + 160, Position11.Y + 160, 0));
            if (box11.Intersects(touchTap))
            {
                for (int i = 1; i < 5; i++)
                {
                    ShowPic_onTime12(i);
                }
            }

        }
        // Allows the page to draw itself.
        private void OnDraw(object sender, GameTimerEventArgs e)
        {
            // SpriteBatch.Begin with default settings draws in call order, so the cell numbers
            // drawn first are covered by tile sprites drawn later in the same batch.
            SharedGraphicsDeviceManager.Current.GraphicsDevice.Clear(Microsoft.Xna.Framework.Color.CornflowerBlue);
            spriteBatch.Begin();
            spriteBatch.DrawString(font, "1", Position1, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "2", Position2, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "3", Position3, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "4", Position4, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "5", Position5, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "6", Position6, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "7", Position7, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "8", Position8, Microsoft.Xna.Framework.Color.White);
            spriteBatch.DrawString(font, "9", Position9, Microsoft.Xna.Framework.Color.White);
            // Only the board for the current Level is drawn; the button images and counters below
            // are shared by both levels.
            switch (Level)
            {
                case 1:
                    spriteBatch.Draw(ptTexture1, Position1, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture2, Position2, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture3, Position3, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture4, Position4, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture5, Position5, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture6, Position6, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture7, Position7, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture8, Position8, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture9, Position9, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture10, Position10, Microsoft.Xna.Framework.Color.White);
                    // ptTexture0 stays at Position0 for all of level one because no swap names it.
                    spriteBatch.Draw(ptTexture0, Position0, Microsoft.Xna.Framework.Color.White); break;
                case 2:
                    //new方之12格游戏                                
                    spriteBatch.DrawString(font, "10", Position10, Microsoft.Xna.Framework.Color.White);
                    // Labels for the three bottom-row cells, which exist only on the level-two
                    // board.
                    spriteBatch.DrawString(font, "11", Position1211, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.DrawString(font, "12", Position1212, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture121, Position1, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture122, Position2, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture123, Position3, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture124, Position4, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture125, Position5, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture126, Position6, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture127, Position7, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture128, Position8, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture129, Position9, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture1210, Position10, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture1211, Position1211, Microsoft.Xna.Framework.Color.White);
                    spriteBatch.Draw(ptTexture1212, Position1212, Microsoft.Xna.Framework.Color.White);
                    // ptTexture120 takes ptTexture0's place at Position0 on the level-two board.
                    spriteBatch.Draw(ptTexture120, Position0, Microsoft.Xna.Framework.Color.White); break;//new方之12 
                
            }
          
            // Drawn for both levels after the board, so these images sit above anything drawn
            // earlier at the same spot.
            spriteBatch.Draw(newgameT2D, Position11, Microsoft.Xna.Framework.Color.White);
            spriteBatch.Draw(gametextT2D, Position12, Microsoft.Xna.Framework.Color.White);
            // The tap count sits 100 px right of and 10 px below Position12, at (100, 650); the
            // time is drawn at (30, 740) as whole seconds with an S suffix, so a Timef of 12.7
            // shows 12S.
            spriteBatch.DrawString(fonttext, string.Format("{0}", RunCount), new Vector2(Position12.X + 100f, Position12.Y + 10f), Microsoft.Xna.Framework.Color.Blue);
            spriteBatch.DrawString(fonttext, string.Format("{0}S", (int)Timef), new Vector2(Position12.X + 30f, Position12.Y + 100f), Microsoft.Xna.Framework.Color.Blue);
            spriteBatch.End();
        }
    }
}
