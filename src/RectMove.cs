/*
 * Horizontal page snapping in 16.16 fixed point. XMoveSet picks a target page, XMoveMove drags,
 * XMoveUp snaps the target one page, and XMoveUpdate eases x a quarter of the gap per call.
 */
using UnityEngine;

public class RectMove
{  
	public int x;
	public int x_v;
	public int x_aim; 

	public int x_step=324;
	int x_num_max;

	bool loop;

	const int SELECT_MAX=650;

	public void XMoveSet(int num,int num_max,int step,bool isLoop) 
	{
		x_step=step;
		x_num_max=num_max;
		// Multiplication binds before the shift; for example, num 2 with step 324 gives 648<<16.
		x_aim=x_step*num<<16;
		loop=isLoop;
		if(x_aim>=x_step*x_num_max<<16)
		{
			x_aim=x_step*x_num_max<<16;
		}
		x=x_aim-(x_step<<15);
	}

	public void XMoveInto()
	{
		x=x_aim;
	}

	public void XMoveUpdate()
	{
		var deta=x_aim-x; 
		if(deta>SELECT_MAX<<16)
		{
			deta=SELECT_MAX<<16;
		}
		if(deta<-(SELECT_MAX<<16))
		{
			deta=-(SELECT_MAX<<16);
		}
		x+=(deta>>2);
	}

	public void XMoveUp()
	{
		// The snap threshold is a seventh of a step, so 324/7 gives 46 pixels, or a drag speed
		// beyond 10.
		if(x-x_aim> x_step/7<<16||x_v<-10)
		{
			x_aim+=1*x_step<<16;
		}
		else if(x-x_aim<-(x_step/7<<16)||x_v>10)
		{
			x_aim-=1*x_step<<16;
		}
		
		if(!loop)
		{
			if(x_aim>0)
			{
				x_aim=0;
			}
			if(x_aim< - (x_num_max-1)*x_step <<16)
			{
				x_aim=-(x_num_max-1)*x_step <<16;
			}
		}
		x_v=0;
		
	}

	public void XMoveMove(int x_derta)
	{
		x_v=x_derta;
		x-=x_v<<16;
	}
}
