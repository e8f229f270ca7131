using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using GoBang;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>FrMain driven the way a player drives it: mouse on the board, keys and menus.</summary>
class Board : FrMain
{
	/// <summary>The texts of the message boxes shown so far, closed as they open.</summary>
	public static readonly List<string> Messages = new List<string>();
	static System.Windows.Forms.Timer closer;

	public Board()
	{
		Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
		if(closer == null)
		{
			closer = new System.Windows.Forms.Timer();
			closer.Interval = 20;
			closer.Tick += delegate
			{
				foreach(Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
				{
					// A box that is closed before it is shown stays open: close it again, count it once.
					if(box.Tag == null)
						Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					box.Tag = Messages;
					box.Close();
				}
			};
			closer.Start();
		}
		Show();
		Application.DoEvents();
	}

	/// <summary>Moves to and clicks the given pixel.</summary>
	public void ClickAt(int x, int y)
	{
		OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
		OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
		Application.DoEvents();
	}

	/// <summary>Clicks the middle of board point (m, n).</summary>
	public void Play(int m, int n)
	{
		ClickAt(m * 40 + 20, n * 40 + 20);
	}

	public void Key(Keys key)
	{
		OnKeyDown(new KeyEventArgs(key));
	}

	public void ClickMenu(string name)
	{
		Get<ToolStripMenuItem>(this, name).PerformClick();
	}

	/// <summary>White (player1) moves next.</summary>
	public void WhiteFirst()
	{
		player1 = true;
		player2 = false;
	}

	public int Point(int m, int n)
	{
		return Get<int[,]>(this, "shifouxiazi")[m, n];
	}

	public static T Get<T>(object owner, string field)
	{
		Type type = owner.GetType();
		while(type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null)
			type = type.BaseType;
		return (T)type.GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
	}

	/// <summary>Runs the message loop until done holds.</summary>
	public static void Until(Func<bool> done)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while(!done())
		{
			Assert.True(watch.Elapsed < TimeSpan.FromSeconds(10), "timed out");
			Application.DoEvents();
			Thread.Sleep(10);
		}
	}
}
