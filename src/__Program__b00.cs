/*
 * Main fills a fixed-size `BundleRegistry` with 70 numbered entries and then constructs
 * `Scene1_App`. First `Init(70)` runs. Ids 0 to 5 take file names: two font faces, a buffer, two
 * 2D textures and an .mp3 bundle file. Ids 6 to 69 each take a `GLProgram` built from inline GLSL
 * vertex and fragment source. The programs cover 2D quads, full-screen passes, packed normal/depth
 * writers and readers, and forward-lit shading. Every id from 0 through 69 is used exactly once,
 * in increasing order.
 */
using Uno.Runtime.Implementation.Internal;
using Uno.Runtime.Implementation.ShaderBackends.OpenGL;

static class __Program__b00
{
    /// <summary>
    /// Every `GLProgram.Create` call below passes a vertex source, a fragment source, two integers
    /// and a name list, always laid out the same way. The list starts with names the GLSL uses as
    /// conditions but never declares, such as d in d?texture2D(...):vec4(1.), and the first integer
    /// equals their count. The attribute names follow, sorted, and the second integer equals their
    /// count. Then come the other uniforms, sorted, and last the samplers, sorted. Varyings never
    /// appear in the list.
    /// </summary>
    static public void Main()
    {
        // The count matches the ids used below, 0 through 69, so a new entry would need both a new
        // id and a larger count here.
        BundleRegistry.Init(70);
        // Ids 0 to 4 go through `Enqueue` calls that take only a file name, so building the font,
        // buffer or texture object is left to `BundleRegistry`.
        BundleRegistry.EnqueueFontFace(0,"opensans-semibold8aef7ebb.ttf");
        BundleRegistry.EnqueueFontFace(1,"opensans-lightaf2706c8.ttf");
        BundleRegistry.EnqueueBuffer(2,"blob0.bin");
        BundleRegistry.EnqueueTexture2D(3,"circle_newf35d2776.png");
        BundleRegistry.EnqueueTexture2D(4,"bg5021e6d0.png");
        // Id 5 goes through `RegisterBundleFile` rather than a typed `Enqueue` call, so this .mp3
        // entry is handled by that path alone.
        BundleRegistry.RegisterBundleFile(5,"elnotia-tunnelmesswbf82be82.mp3");
        // Passes the coordinate b and color c through. Alpha is smoothstep(e,f) of the texture's
        // red channel, and fragments below 0.15 are discarded. Example with e=0.4 and f=0.6: red
        // 0.5 gives 0.5 and is kept; red 0.42 gives t=0.1, so 3t²-2t³=0.028 and the fragment is
        // discarded.
        BundleRegistry.Register(6,GLProgram.Create("uniform mat4 d;attribute vec2 a,b;attribute vec4 c;varying vec2 g;varying vec4 h;void main(){g=b;h=c;gl_Position=d*vec4(a,.0,1.);}","uniform float e,f;uniform sampler2D i;varying vec2 g;varying vec4 h;void main(){float j=smoothstep(e,f,texture2D(i,g).x);if (j<.15) discard;gl_FragColor=h*vec4(1.,1.,1.,j);}",0,3,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "i"
        }));
        // Same shape as id 6, but here c carries the texture coordinate and b the color. The red
        // channel becomes alpha directly, with no threshold or discard.
        BundleRegistry.Register(7,GLProgram.Create("uniform mat4 d;attribute vec2 a,c;attribute vec4 b;varying vec2 e;varying vec4 f;void main(){e=c;f=b;gl_Position=d*vec4(a,.0,1.);}","uniform sampler2D g;varying vec2 e;varying vec4 f;void main(){gl_FragColor=f*vec4(1.,1.,1.,texture2D(g,e).x);}",0,3,new string[]{
            "a",
            "b",
            "c",
            "d",
            "g"
        }));
        // The vertex stage picks one of 16 matrices f by int(b), then applies g. In the fragment
        // stage, flag d gates the diffuse texture (white otherwise), and alpha below 0.4 is
        // discarded. Rgb is h times the texture. Alpha packs two 0..1 values as
        // (floor(j*15)+floor(q*15)*16)/255, where q is the clamped length of i times the optional
        // texture m. Example j=1, q=0.5: 15+7*16=127, stored as 127/255.
        BundleRegistry.Register(8,GLProgram.Create("uniform mat4 f[16],g;attribute vec3 a;attribute float b;attribute vec2 c;varying vec2 k;void main(){k=c;gl_Position=(g*f[int(b)])*vec4(a,1.);}","uniform vec3 h,i;uniform float j;uniform sampler2D l,m;varying vec2 k;float n(float p){return clamp(p,.0,1.);}float o(float p,float q){return (floor(p*15.)+(floor(q*15.)*16.))/255.;}void main(){vec4 p=d?texture2D(l,k):vec4(1.);if (p.w<.4) discard;gl_FragColor=vec4(h*p.xyz,o(j,n(length(i*(e?texture2D(m,k):vec4(1.)).xyz))));}",2,3,new string[]{
            "d",
            "e",
            "a",
            "b",
            "c",
            "f",
            "g",
            "h",
            "i",
            "j",
            "l",
            "m"
        }));
        // v() transposes the 3x3 of j[int(b)] and rotates three vectors with it: the tangent
        // d.xyz, cross(d.xyz,e)*d.w and the normal e. s is -z of l*h[int(b)]*position, minus m,
        // divided by n. The fragment builds a 3x3 from these, rotates it by k, and bends it by the
        // normal map u when g is set. z() stores the normal through w() in two channels and s
        // through y() in the other two.
        BundleRegistry.Register(9,GLProgram.Create("uniform mat4 h[16],i,j[16],l;uniform float m,n;attribute vec3 a,e;attribute float b;attribute vec2 c;attribute vec4 d;varying vec2 o;varying vec3 p,q,r;varying float s;mat3 v(mat3 A){return mat3(A[0].x,A[1].x,A[2].x,A[0].y,A[1].y,A[2].y,A[0].z,A[1].z,A[2].z);}void main(){mat3 A=v(mat3(j[int(b)][0].xyz,j[int(b)][1].xyz,j[int(b)][2].xyz));o=c;p=A*d.xyz;q=A*(cross(d.xyz,e)*d.w);r=A*e;s=(-((l*h[int(b)])*vec4(a,1.)).xyz.z-m)/n;gl_Position=(i*h[int(b)])*vec4(a,1.);}","uniform mat3 k;uniform sampler2D t,u;varying vec2 o;varying vec3 p,q,r;varying float s;vec2 w(vec3 A){float B=sqrt((8.*A.z)+8.);return (A.xy/B)+.5;}float x(float A){return A-floor(A);}vec2 y(float A){vec2 B=vec2(1.,255.)*A;B=vec2(x(B.x),x(B.y));B=B-vec2(B.y*.00392156839,.0);return B;}vec4 z(vec3 A,float B){return vec4(w(A),y(B));}void main(){if ((f?texture2D(t,o):vec4(1.)).w<.4) discard;gl_FragColor=z(mat3(normalize(k*normalize(p)),normalize(k*normalize(q)),normalize(k*normalize(r)))*(g?normalize((texture2D(u,o).xyz*2.)-1.):vec3(.0,.0,1.)),s);}",2,5,new string[]{
            "f",
            "g",
            "a",
            "b",
            "c",
            "d",
            "e",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "t",
            "u"
        }));
        // Red and green are written as zero, and k is split into blue and alpha. n() takes
        // fract(k) and fract(k*255), then subtracts the second times .00392156839 from the first.
        // Example k=0.5: (0.5,127.5) becomes (0.5,0.5), then about (0.498,0.5). Readers such as id
        // 36 rebuild x+y*.00392156839, giving about 0.5.
        BundleRegistry.Register(10,GLProgram.Create("uniform mat4 e[16],f,g;uniform float h,i;attribute vec3 a;attribute float b;attribute vec2 c;varying vec2 j;varying float k;void main(){j=c;k=(-((g*e[int(b)])*vec4(a,1.)).xyz.z-h)/i;gl_Position=(f*e[int(b)])*vec4(a,1.);}","uniform sampler2D l;varying vec2 j;varying float k;float m(float o){return o-floor(o);}vec2 n(float o){vec2 p=vec2(1.,255.)*o;p=vec2(m(p.x),m(p.y));p=p-vec2(p.y*.00392156839,.0);return p;}void main(){if ((d?texture2D(l,j):vec4(1.)).w<.4) discard;gl_FragColor=vec4(.0,.0,n(k));}",1,3,new string[]{
            "d",
            "a",
            "b",
            "c",
            "e",
            "f",
            "g",
            "h",
            "i",
            "l"
        }));
        // Flat-color output: with d set, g multiplies the texture's rgb, otherwise g is used
        // alone. Alpha is 1 and nothing is discarded.
        BundleRegistry.Register(11,GLProgram.Create("uniform mat4 e[16],f;attribute vec3 a;attribute float b;attribute vec2 c;varying vec2 h;void main(){h=c;gl_Position=(f*e[int(b)])*vec4(a,1.);}","uniform vec3 g;uniform sampler2D i;varying vec2 h;void main(){gl_FragColor=vec4(d?(g*texture2D(i,h).xyz):g,1.);}",1,3,new string[]{
            "d",
            "a",
            "b",
            "c",
            "e",
            "f",
            "g",
            "i"
        }));
        // t is the position after i[int(b)] only. Base color y is k times the optional texture u.
        // The normal comes from the tangent frame, bent by map v when g is set. The light
        // direction is fixed at normalize(100,0,100). Output is 0.5*y + y*max(0,N·L) + m*optional
        // texture w*pow(max(0,R·L),o), where R reflects t-n about the normal; alpha is 1.
        BundleRegistry.Register(12,GLProgram.Create("uniform mat4 i[16],j,l[16];attribute vec3 a,e;attribute float b;attribute vec2 c;attribute vec4 d;varying vec2 p;varying vec3 q,r,s,t;mat3 x(mat3 y){return mat3(y[0].x,y[1].x,y[2].x,y[0].y,y[1].y,y[2].y,y[0].z,y[1].z,y[2].z);}void main(){mat3 y=x(mat3(l[int(b)][0].xyz,l[int(b)][1].xyz,l[int(b)][2].xyz));p=c;q=y*d.xyz;r=y*(cross(d.xyz,e)*d.w);s=y*e;t=(i[int(b)]*vec4(a,1.)).xyz;gl_Position=(j*i[int(b)])*vec4(a,1.);}","uniform vec3 k,m,n;uniform float o;uniform sampler2D u,v,w;varying vec2 p;varying vec3 q,r,s,t;void main(){vec3 y=k*(f?texture2D(u,p):vec4(1.)).xyz;vec3 z=mat3(normalize(q),normalize(r),normalize(s))*(g?normalize((texture2D(v,p).xyz*2.)-1.):vec3(.0,.0,1.));vec3 A=normalize(vec3(100.,.0,100.));gl_FragColor=vec4(((y*vec3(.5))+((y*max(.0,dot(normalize(z),A)))*vec3(1.)))+(((m*(h?texture2D(w,p):vec4(1.)).xyz)*pow(max(.0,dot(normalize(reflect(t-n,z)),A)),o))*vec3(1.)),1.);}",3,5,new string[]{
            "f",
            "g",
            "h",
            "a",
            "b",
            "c",
            "d",
            "e",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "o",
            "u",
            "v",
            "w"
        }));
        // Same packed output as id 8, but with the single matrix h and no per-vertex index, hence
        // two attributes; c and d gate textures j and k.
        BundleRegistry.Register(13,GLProgram.Create("uniform mat4 h;attribute vec3 a;attribute vec2 b;varying vec2 i;void main(){i=b;gl_Position=h*vec4(a,1.);}","uniform vec3 e,f;uniform float g;uniform sampler2D j,k;varying vec2 i;float l(float n){return clamp(n,.0,1.);}float m(float n,float o){return (floor(n*15.)+(floor(o*15.)*16.))/255.;}void main(){vec4 n=c?texture2D(j,i):vec4(1.);if (n.w<.4) discard;gl_FragColor=vec4(e*n.xyz,m(g,l(length(f*(d?texture2D(k,i):vec4(1.)).xyz))));}",2,2,new string[]{
            "c",
            "d",
            "a",
            "b",
            "e",
            "f",
            "g",
            "h",
            "j",
            "k"
        }));
        // Unindexed counterpart of id 9: the 3x3 of l rotates the tangent frame directly, with no
        // transpose. q comes from k, and the clip position from j.
        BundleRegistry.Register(14,GLProgram.Create("uniform mat4 j,k,l;uniform float h,i;attribute vec3 a,d;attribute vec2 b;attribute vec4 c;varying vec2 m;varying vec3 n,o,p;varying float q;void main(){m=b;n=mat3(l[0].xyz,l[1].xyz,l[2].xyz)*c.xyz;o=mat3(l[0].xyz,l[1].xyz,l[2].xyz)*(cross(c.xyz,d)*c.w);p=mat3(l[0].xyz,l[1].xyz,l[2].xyz)*d;q=(-(k*vec4(a,1.)).xyz.z-h)/i;gl_Position=j*vec4(a,1.);}","uniform mat3 g;uniform sampler2D r,s;varying vec2 m;varying vec3 n,o,p;varying float q;vec2 t(vec3 x){float y=sqrt((8.*x.z)+8.);return (x.xy/y)+.5;}float u(float x){return x-floor(x);}vec2 v(float x){vec2 y=vec2(1.,255.)*x;y=vec2(u(y.x),u(y.y));y=y-vec2(y.y*.00392156839,.0);return y;}vec4 w(vec3 x,float y){return vec4(t(x),v(y));}void main(){if ((e?texture2D(r,m):vec4(1.)).w<.4) discard;gl_FragColor=w(mat3(normalize(g*normalize(n)),normalize(g*normalize(o)),normalize(g*normalize(p)))*(f?normalize((texture2D(s,m).xyz*2.)-1.):vec3(.0,.0,1.)),q);}",2,4,new string[]{
            "e",
            "f",
            "a",
            "b",
            "c",
            "d",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l",
            "r",
            "s"
        }));
        // Unindexed counterpart of id 10, with flag c gating the alpha-test texture j.
        BundleRegistry.Register(15,GLProgram.Create("uniform mat4 f,g;uniform float d,e;attribute vec3 a;attribute vec2 b;varying vec2 h;varying float i;void main(){h=b;i=(-(g*vec4(a,1.)).xyz.z-d)/e;gl_Position=f*vec4(a,1.);}","uniform sampler2D j;varying vec2 h;varying float i;float k(float m){return m-floor(m);}vec2 l(float m){vec2 n=vec2(1.,255.)*m;n=vec2(k(n.x),k(n.y));n=n-vec2(n.y*.00392156839,.0);return n;}void main(){if ((c?texture2D(j,h):vec4(1.)).w<.4) discard;gl_FragColor=vec4(.0,.0,l(i));}",1,2,new string[]{
            "c",
            "a",
            "b",
            "d",
            "e",
            "f",
            "g",
            "j"
        }));
        // Unindexed counterpart of id 11.
        BundleRegistry.Register(16,GLProgram.Create("uniform mat4 e;attribute vec3 a;attribute vec2 b;varying vec2 f;void main(){f=b;gl_Position=e*vec4(a,1.);}","uniform vec3 d;uniform sampler2D g;varying vec2 f;void main(){gl_FragColor=vec4(c?(d*texture2D(g,f).xyz):d,1.);}",1,2,new string[]{
            "c",
            "a",
            "b",
            "d",
            "e",
            "g"
        }));
        // Unindexed counterpart of id 12: n's 3x3 rotates the frame, s is the position after j, m
        // gives the clip position, and the lighting formula is unchanged.
        BundleRegistry.Register(17,GLProgram.Create("uniform mat4 m,j,n;attribute vec3 a,d;attribute vec2 b;attribute vec4 c;varying vec2 o;varying vec3 p,q,r,s;void main(){o=b;p=mat3(n[0].xyz,n[1].xyz,n[2].xyz)*c.xyz;q=mat3(n[0].xyz,n[1].xyz,n[2].xyz)*(cross(c.xyz,d)*c.w);r=mat3(n[0].xyz,n[1].xyz,n[2].xyz)*d;s=(j*vec4(a,1.)).xyz;gl_Position=m*vec4(a,1.);}","uniform vec3 h,i,k;uniform float l;uniform sampler2D t,u,v;varying vec2 o;varying vec3 p,q,r,s;void main(){vec3 w=h*(e?texture2D(t,o):vec4(1.)).xyz;vec3 x=mat3(normalize(p),normalize(q),normalize(r))*(f?normalize((texture2D(u,o).xyz*2.)-1.):vec3(.0,.0,1.));vec3 y=normalize(vec3(100.,.0,100.));gl_FragColor=vec4(((w*vec3(.5))+((w*max(.0,dot(normalize(x),y)))*vec3(1.)))+(((i*(g?texture2D(v,o):vec4(1.)).xyz)*pow(max(.0,dot(normalize(reflect(s-k,x)),y)),l))*vec3(1.)),1.);}",3,4,new string[]{
            "e",
            "f",
            "g",
            "a",
            "b",
            "c",
            "d",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "t",
            "u",
            "v"
        }));
        // Full-screen pass: a in 0..1 maps to clip space by a*2-1, so (0,0) becomes (-1,-1) and
        // (1,1) becomes (1,1), and j recovers a. The output averages four samples at j+b, j-b, j+c
        // and j-c, each weighted 1/4.
        BundleRegistry.Register(18,GLProgram.Create("uniform vec2 b,c;attribute vec2 a;varying vec2 d,e,f,g;void main(){vec3 i=vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0);vec2 j=(i.xy*.5)+.5;d=j+b;e=j-b;f=j+c;g=j-c;gl_Position=vec4(i,1.);}","uniform sampler2D h;varying vec2 d,e,f,g;void main(){gl_FragColor=(((texture2D(h,d)+texture2D(h,e))+texture2D(h,f))+texture2D(h,g))/4.;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "h"
        }));
        // Same full-screen mapping, with one straight texture read at the recovered 0..1
        // coordinate.
        BundleRegistry.Register(19,GLProgram.Create("attribute vec2 a;varying vec2 b;void main(){vec3 d=vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0);b=(d.xy*.5)+.5;gl_Position=vec4(d,1.);}","uniform sampler2D c;varying vec2 b;void main(){gl_FragColor=texture2D(c,b);}",0,1,new string[]{
            "a",
            "c"
        }));
        // o flips a.y and p flips it back, so p equals a. The color distances from the center to
        // four offset samples are summed, scaled by f and capped at 1, then used to blend g toward
        // h. Example: a sum of 0.2 with f=3 gives p=0.6, so 0.4*g+0.6*h; any product of 1 or more
        // yields h alone.
        BundleRegistry.Register(20,GLProgram.Create("uniform vec2 b,c,d,e;attribute vec2 a;varying vec2 i,j,k,l,m;void main(){vec2 o=vec2(a.x,1.-a.y);vec2 p=vec2(o.x,1.-o.y);i=p+b;j=p+c;k=p+d;l=p+e;m=p;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform float f;uniform vec4 g,h;uniform sampler2D n;varying vec2 i,j,k,l,m;void main(){vec3 o=texture2D(n,m).xyz;float p=min(1.,(((length(texture2D(n,i).xyz-o)+length(texture2D(n,j).xyz-o))+length(texture2D(n,k).xyz-o))+length(texture2D(n,l).xyz-o))*f);gl_FragColor=(g*(1.-p))+(h*p);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "n"
        }));
        // Transformed geometry in the constant color (0.8,0.85,1,1).
        BundleRegistry.Register(21,GLProgram.Create("uniform mat4 b;attribute vec3 a;void main(){gl_Position=b*vec4(a,1.);}","void main(){gl_FragColor=vec4(.8,.85,1.,1.);}",0,1,new string[]{
            "a",
            "b"
        }));
        // Transformed geometry in the uniform color b.
        BundleRegistry.Register(22,GLProgram.Create("uniform mat4 c;attribute vec3 a;void main(){gl_Position=c*vec4(a,1.);}","uniform vec4 b;void main(){gl_FragColor=b;}",0,1,new string[]{
            "a",
            "b",
            "c"
        }));
        // Like id 19 but v=0.5-0.5*y, so the texture is read upside down: clip y=-1 reads v=1.
        BundleRegistry.Register(23,GLProgram.Create("attribute vec2 a;varying vec2 b;void main(){vec3 d=vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0);b=(d.xy*vec2(.5,-0.5))+.5;gl_Position=vec4(d,1.);}","uniform sampler2D c;varying vec2 b;void main(){gl_FragColor=texture2D(c,b);}",0,1,new string[]{
            "a",
            "c"
        }));
        // Full-screen quad placed at clip z=-1 with w=1, in flat color b.
        BundleRegistry.Register(24,GLProgram.Create("attribute vec2 a;void main(){gl_Position=vec4(vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.).xy,-1.,1.);}","uniform vec4 b;void main(){gl_FragColor=b;}",0,1,new string[]{
            "a",
            "b"
        }));
        // Full-screen quad whose clip z comes from b, writing zero color.
        BundleRegistry.Register(25,GLProgram.Create("uniform float b;attribute vec2 a;void main(){gl_Position=vec4(vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.).xy,b,1.);}","void main(){gl_FragColor=vec4(.0);}",0,1,new string[]{
            "a",
            "b"
        }));
        // Pixel-space quad: corner k=c+a.xy*h+a.zw*d, and the texture coordinate is (k-c)/f. Clip
        // is (k/e)*(2,-2)-(1,-1), so k=(0,0) maps to (-1,1) and k=e to (1,-1). Output is texture*g
        // with alpha multiplied by texture alpha again, giving tex.a²*g.w.
        BundleRegistry.Register(26,GLProgram.Create("uniform vec2 c,d,e,f;uniform float h;attribute vec4 a;varying vec2 i;void main(){vec2 k=(c+(a.xy*h))+(a.zw*d);i=(k-c)/f;gl_Position=vec4(((k/e)*vec2(2.,-2.))-vec2(1.,-1.),.0,1.);}","uniform vec4 g;uniform sampler2D j;varying vec2 i;void main(){vec4 k=b?texture2D(j,i):vec4(1.);gl_FragColor=(k*g)*vec4(1.,1.,1.,k.w);}",1,1,new string[]{
            "b",
            "a",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "j"
        }));
        // Like id 26, but the axes scale separately: x uses a.x*i+a.z*c and y uses a.y*i+a.w*d.
        BundleRegistry.Register(27,GLProgram.Create("uniform vec2 e,f,g;uniform float i,c,d;attribute vec4 a;varying vec2 j;void main(){vec2 l=e+vec2((a.x*i)+(a.z*c),(a.y*i)+(a.w*d));j=(l-e)/g;gl_Position=vec4(((l/f)*vec2(2.,-2.))-vec2(1.,-1.),.0,1.);}","uniform vec4 h;uniform sampler2D k;varying vec2 j;void main(){vec4 l=b?texture2D(k,j):vec4(1.);gl_FragColor=(l*h)*vec4(1.,1.,1.,l.w);}",1,1,new string[]{
            "b",
            "a",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "k"
        }));
        // i=a.xy and j=1-a.zw. Alpha is 1-smoothstep(e,f,|i-j|), times g. Example e=0.4, f=0.5:
        // distance 0.3 gives full alpha, 0.45 gives 0.5, and 0.6 gives 0.
        BundleRegistry.Register(28,GLProgram.Create("uniform vec2 b,c,d;uniform float h;attribute vec4 a;varying vec2 i,j;void main(){i=a.xy;j=vec2(1.)-a.zw;gl_Position=vec4(((((b+(a.xy*h))+(a.zw*c))/d)*vec2(2.,-2.))-vec2(1.,-1.),.0,1.);}","uniform float e,f;uniform vec4 g;varying vec2 i,j;void main(){gl_FragColor=vec4(1.,1.,1.,1.-smoothstep(e,f,length(i-j)))*g;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h"
        }));
        // Untextured form of id 27's positioning: g is the shared scale, b and c the per-axis
        // ones, and f the color.
        BundleRegistry.Register(29,GLProgram.Create("uniform vec2 d,e;uniform float g,b,c;attribute vec4 a;void main(){gl_Position=vec4((((d+vec2((a.x*g)+(a.z*b),(a.y*g)+(a.w*c)))/e)*vec2(2.,-2.))-vec2(1.,-1.),.0,1.);}","uniform vec4 f;void main(){gl_FragColor=f;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g"
        }));
        // x=a·(d,e,f) and y=b·(g,h,i) are offset by j and mapped through k as in id 26. The
        // texture coordinate uses a·(d,l,m) and b·(g,n,o), divided by p.
        BundleRegistry.Register(30,GLProgram.Create("uniform float d,e,f,g,h,i,l,m,n,o;uniform vec2 j,k,p;attribute vec3 a,b;varying vec2 r;void main(){r=vec2(((a.x*d)+(a.y*l))+(a.z*m),((b.x*g)+(b.y*n))+(b.z*o))/p;gl_Position=vec4((((j+vec2(((a.x*d)+(a.y*e))+(a.z*f),((b.x*g)+(b.y*h))+(b.z*i)))/k)*vec2(2.,-2.))-vec2(1.,-1.),.0,1.);}","uniform vec4 q;uniform sampler2D s;varying vec2 r;void main(){vec4 t=c?texture2D(s,r):vec4(1.);gl_FragColor=(t*q)*vec4(1.,1.,1.,t.w);}",1,2,new string[]{
            "c",
            "a",
            "b",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "o",
            "p",
            "q",
            "s"
        }));
        // Untextured form of id 30's position math, with color k.
        BundleRegistry.Register(31,GLProgram.Create("uniform float c,d,e,f,g,h;uniform vec2 i,j;attribute vec3 a,b;void main(){gl_Position=vec4((((i+vec2(((a.x*c)+(a.y*d))+(a.z*e),((b.x*f)+(b.y*g))+(b.z*h)))/j)*vec2(2.,-2.))-vec2(1.,-1.),.0,1.);}","uniform vec4 k;void main(){gl_FragColor=k;}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k"
        }));
        // Per-axis mapping: clip x=((a.x*c+d)/e)*2-1 and clip y=((a.y*f+g)/h)*-2+1, with texture
        // coordinate a*i+j. Example c=100, d=0, e=200, a.x=1 gives clip x=0.
        BundleRegistry.Register(32,GLProgram.Create("uniform float c,d,e,f,g,h;uniform vec2 i,j;attribute vec2 a;varying vec2 l;void main(){l=(a*i)+j;gl_Position=vec4(((((a.x*c)+d)/e)*2.)-1.,((((a.y*f)+g)/h)*-2.)+1.,.0,1.);}","uniform vec4 k;uniform sampler2D m;varying vec2 l;void main(){vec4 n=b?texture2D(m,l):vec4(1.);gl_FragColor=(n*k)*vec4(1.,1.,1.,n.w);}",1,1,new string[]{
            "b",
            "a",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "m"
        }));
        // Untextured id 32 with color h.
        BundleRegistry.Register(33,GLProgram.Create("uniform float b,c,d,e,f,g;attribute vec2 a;void main(){gl_Position=vec4(((((a.x*b)+c)/d)*2.)-1.,((((a.y*e)+f)/g)*-2.)+1.,.0,1.);}","uniform vec4 h;void main(){gl_FragColor=h;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h"
        }));
        // j equals a, and h=(a.x,1-a.y) flips the read vertically. The whole texel, alpha
        // included, is multiplied by f.
        BundleRegistry.Register(34,GLProgram.Create("uniform float b,c,d,e;uniform vec2 g;attribute vec2 a;varying vec2 h;void main(){vec2 j=(a*vec2(1.,1.))+vec2(.0,.0);h=vec2(j.x,1.-j.y);gl_Position=vec4(((((a.x*b)+g.x)/c)*2.)-1.,((((a.y*d)+g.y)/e)*-2.)+1.,.0,1.);}","uniform float f;uniform sampler2D i;varying vec2 h;void main(){gl_FragColor=texture2D(i,h)*f;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "i"
        }));
        // d flips y and b flips it back, so b equals a and this is a plain copy.
        BundleRegistry.Register(35,GLProgram.Create("attribute vec2 a;varying vec2 b;void main(){vec2 d=vec2(a.x,1.-a.y);b=vec2(d.x,1.-d.y);gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform sampler2D c;varying vec2 b;void main(){gl_FragColor=texture2D(c,b);}",0,1,new string[]{
            "a",
            "c"
        }));
        // The fragment rebuilds position v from texture n via q(), with zw as the depth parts and
        // xy as the normal code. The radius is min(f,e/-v.z). Nine taps follow: tap C lies at
        // D=(C+0.5)/9, with angle 2πD plus A=dot(m, fixed vector). Each tap adds
        // max(0,K·N+v.z*h)/(K·K+i). The sum is scaled by (2/9)*j, and pow(max(0,1-B),k) goes into
        // alpha only.
        BundleRegistry.Register(36,GLProgram.Create("uniform vec2 b;attribute vec2 a;varying vec2 l,m;void main(){l=a;m=a*b;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform mat4 c,d;uniform float f,e,h,i,j,k;uniform vec2 g;uniform sampler2D n;varying vec2 l,m;float o(vec2 u){return u.x+(u.y*.00392156839);}vec3 p(vec3 u,mat4 v,mat4 w){vec3 x=w[0].xyz;vec3 y=w[1].xyz;vec3 z=w[2].xyz;vec3 A=v[0].xyz;float B=x.z;float C=A.z;float D=C/B;float E=u.z;float F=((1.-D)*E)+D;vec2 G=y.xy-z.xy;vec3 H=z+vec3(G*u.xy,.0);return H*F;}vec3 q(vec4 u,vec2 v,mat4 w,mat4 x){float y=o(u.zw);return p(vec3(v,y),w,x);}vec3 r(vec2 u){vec2 v=(u*4.)-2.;float w=dot(v,v);float x=sqrt(1.-(w/4.));return vec3(v*x,1.-(w/2.));}vec3 s(vec4 u){return r(u.xy);}float t(vec2 u,float v,vec3 w,vec3 x){float y=.111111112;float z=.222222224;float A=1.*dot(u,vec2(2.3734374,3.5854063));float B=.0;for(int C=0;C<9;C++){float D=y*(float(C)+.5);float E=(6.28318548*D)+A;vec2 F=vec2(cos(E),sin(E));vec2 G=F*D;vec2 H=l+((G*v)*g);vec4 I=texture2D(n,H);vec3 J=q(I,H,c,d);vec3 K=J-w;vec3 L=x;B=B+(max(.0,dot(K,L)+(w.z*h))/(dot(K,K)+i));}B=B*(z*j);return pow(max(.0,1.-B),k);}void main(){vec4 u=texture2D(n,l);vec3 v=q(u,l,c,d);gl_FragColor=vec4(.0,.0,.0,t(m,min(f,e/-v.z),v,s(u)));}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "n"
        }));
        // Seven taps: center o plus six offsets. The center color starts with weight 1. Each
        // neighbor adds color*R, where R=pow(1/(1+|Xc-X|),j)*clamp(pow(N·Nc*0.5+0.5,k)), and X is
        // the length of the rebuilt position. The total is divided by the summed weight. Example
        // j=1, length gap 1, equal normals: R=0.5*1=0.5.
        BundleRegistry.Register(37,GLProgram.Create("uniform vec2 b,c,d,e,f,g;attribute vec2 a;varying vec2 l,m,n,o,p,q,r;void main(){vec2 C=vec2(a.x,1.-a.y);vec2 D=vec2(C.x,1.-C.y);l=D+b;m=D+c;n=D+d;o=D;p=D+e;q=D+f;r=D+g;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform mat4 h,i;uniform float j,k;uniform sampler2D s,t;varying vec2 l,m,n,o,p,q,r;float u(vec2 C){return C.x+(C.y*.00392156839);}vec3 v(vec3 C,mat4 D,mat4 E){vec3 F=E[0].xyz;vec3 G=E[1].xyz;vec3 H=E[2].xyz;vec3 I=D[0].xyz;float J=F.z;float K=I.z;float L=K/J;float M=C.z;float N=((1.-L)*M)+L;vec2 O=G.xy-H.xy;vec3 P=H+vec3(O*C.xy,.0);return P*N;}vec3 w(vec4 C,vec2 D,mat4 E,mat4 F){float G=u(C.zw);return v(vec3(D,G),E,F);}vec3 x(vec2 C){vec2 D=(C*4.)-2.;float E=dot(D,D);float F=sqrt(1.-(E/4.));return vec3(D*F,1.-(E/2.));}vec3 y(vec4 C){return x(C.xy);}float z(float C){return clamp(C,.0,1.);}void A(float C,float D,mat4 E,mat4 F,float G,vec3 H,vec2 I,vec4 J,vec4 K,inout vec4 L,inout float M){float N=length(w(J,I,E,F));vec3 O=y(J);float P=pow(1./(1.+abs(G-N)),C);float Q=z(pow((dot(H,O)*.5)+.5,D));float R=P*Q;L=L+(K*R);M=M+R;}vec4 B(vec2 C,vec2 D,vec2 E,vec2 F,vec2 G,vec2 H,vec2 I){vec4 J=texture2D(s,C);vec4 K=texture2D(s,D);vec4 L=texture2D(s,E);vec4 M=texture2D(s,F);vec4 N=texture2D(s,G);vec4 O=texture2D(s,H);vec4 P=texture2D(s,I);vec4 Q=texture2D(t,C);vec4 R=texture2D(t,D);vec4 S=texture2D(t,E);vec4 T=texture2D(t,F);vec4 U=texture2D(t,G);vec4 V=texture2D(t,H);vec4 W=texture2D(t,I);float X=length(w(T,F,h,i));vec3 Y=y(T);vec4 Z=M;float aa=1.;A(j,k,h,i,X,Y,C,Q,J,Z,aa);A(j,k,h,i,X,Y,D,R,K,Z,aa);A(j,k,h,i,X,Y,E,S,L,Z,aa);A(j,k,h,i,X,Y,G,U,N,Z,aa);A(j,k,h,i,X,Y,H,V,O,Z,aa);A(j,k,h,i,X,Y,I,W,P,Z,aa);Z=Z/aa;return Z;}void main(){gl_FragColor=B(l,m,n,o,p,q,r);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "s",
            "t"
        }));
        // Each channel of h's rgb indexes texture g at (c,c), taking the matching channel plus a
        // small offset. Alpha is |clamp((-z-d)/e,-1,1)|, z being the position rebuilt from texture
        // i.
        BundleRegistry.Register(38,GLProgram.Create("attribute vec2 a;varying vec2 f;void main(){f=a;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform mat4 b,c;uniform float d,e;uniform sampler2D g,h,i;varying vec2 f;float j(vec2 m){return m.x+(m.y*.00392156839);}vec3 k(vec3 m,mat4 n,mat4 o){vec3 p=o[0].xyz;vec3 q=o[1].xyz;vec3 r=o[2].xyz;vec3 s=n[0].xyz;float t=p.z;float u=s.z;float v=u/t;float w=m.z;float x=((1.-v)*w)+v;vec2 y=q.xy-r.xy;vec3 z=r+vec3(y*m.xy,.0);return z*x;}vec3 l(vec4 m,vec2 n,mat4 o,mat4 p){float q=j(m.zw);return k(vec3(n,q),o,p);}void main(){vec4 m=vec4(texture2D(h,f).xyz,abs(clamp((-l(texture2D(i,f),f,b,c).z-d)/e,-1.,1.)));gl_FragColor=vec4(texture2D(g,vec2(m.x)).x+5e-06,texture2D(g,vec2(m.y)).y+1e-05,texture2D(g,vec2(m.z)).z+3e-05,m.w);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "g",
            "h",
            "i"
        }));
        // Rgb comes from g, and alpha is the same clamped value as id 38. In j(), F=(1-D)*depth+D
        // with D=m[0].z/n[0].z. The result is (n[2].xyz+vec3((n[1].xy-n[2].xy)*uv,0))*F, so depth
        // 1 gives factor 1 and depth 0 gives D.
        BundleRegistry.Register(39,GLProgram.Create("attribute vec2 a;varying vec2 f;void main(){f=a;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform mat4 b,c;uniform float d,e;uniform sampler2D g,h;varying vec2 f;float i(vec2 l){return l.x+(l.y*.00392156839);}vec3 j(vec3 l,mat4 m,mat4 n){vec3 o=n[0].xyz;vec3 p=n[1].xyz;vec3 q=n[2].xyz;vec3 r=m[0].xyz;float s=o.z;float t=r.z;float u=t/s;float v=l.z;float w=((1.-u)*v)+u;vec2 x=p.xy-q.xy;vec3 y=q+vec3(x*l.xy,.0);return y*w;}vec3 k(vec4 l,vec2 m,mat4 n,mat4 o){float p=i(l.zw);return j(vec3(m,p),n,o);}void main(){gl_FragColor=vec4(texture2D(g,f).xyz,abs(clamp((-k(texture2D(h,f),f,b,c).z-d)/e,-1.,1.)));}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "g",
            "h"
        }));
        // The vertex stage applies b then c, each with a divide by w, then d. s keeps the clip
        // position so the fragment stage can take uv=s.xy/s.w*0.5+0.5. C() unpacks G.w: byte 127
        // gives (1,0.467). Diffuse is G.rgb*e*f*max(0,N·L). Specular is
        // i*pow(max(0,R·L),N.x²*120)*N.y. The sum is scaled by a step of depth rebuilt from v
        // against D(O,n).z+o, by clamp(1-L/p), by 1-|P.xy| and by step(0,r·-L).
        BundleRegistry.Register(40,GLProgram.Create("uniform mat4 b,c,d;attribute vec3 a;varying vec4 s;vec3 w(vec3 F,mat4 G){vec4 H=G*vec4(F,1.);return H.xyz/H.w;}void main(){vec4 F=d*vec4(w(w(a,b),c),1.);s=F;gl_Position=F;}","uniform mat4 g,h,j,k,l,m,n;uniform vec3 q,e,i,r;uniform float f,o,p;uniform sampler2D t,u,v;varying vec4 s;vec3 x(vec2 F){vec2 G=(F*4.)-2.;float H=dot(G,G);float I=sqrt(1.-(H/4.));return vec3(G*I,1.-(H/2.));}vec3 y(vec4 F){return x(F.xy);}float z(vec2 F){return F.x+(F.y*.00392156839);}vec3 A(vec3 F,mat4 G,mat4 H){vec3 I=H[0].xyz;vec3 J=H[1].xyz;vec3 K=H[2].xyz;vec3 L=G[0].xyz;float M=I.z;float N=L.z;float O=N/M;float P=F.z;float Q=((1.-O)*P)+O;vec2 R=J.xy-K.xy;vec3 S=K+vec3(R*F.xy,.0);return S*Q;}vec3 B(vec4 F,vec2 G,mat4 H,mat4 I){float J=z(F.zw);return A(vec3(G,J),H,I);}vec2 C(float F){float G=F*255.;float H=floor(G/16.);float I=G-(H*16.);return vec2(I/15.,H/15.);}vec3 D(vec3 F,mat4 G){vec4 H=G*vec4(F,1.);return H.xyz/H.w;}float E(float F){return clamp(F,.0,1.);}void main(){vec2 F=((s.xy/s.w)*.5)+.5;vec4 G=texture2D(t,F);vec4 H=texture2D(u,F);vec3 I=y(H);vec3 J=B(H,F,g,h);vec3 K=q-J;float L=length(K);vec3 M=K/L;vec2 N=C(G.w);vec3 O=D(J,j);vec3 P=D(O,k);vec2 Q=(P.xy*.5)+.5;gl_FragColor=vec4((((((G.xyz*e)*f)*max(.0,dot(I,M)))+(i*(pow(max(.0,dot(reflect(normalize(J),I),M)),(N.x*N.x)*120.)*N.y)))*step(B(texture2D(v,Q),Q,l,m).z,D(O,n).z+o))*((E(1.-(L/p))*(1.-length(P.xy)))*step(.0,dot(r,-M))),1.);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "o",
            "p",
            "q",
            "r",
            "t",
            "u",
            "v"
        }));
        // Like id 40 without the step tests or the xy falloff. The vertex stage scales a by b, and
        // b returns in the fragment stage as the range in clamp(1-B/b).
        BundleRegistry.Register(41,GLProgram.Create("uniform float b;uniform mat4 c,d;attribute vec3 a;varying vec4 k;vec3 n(vec3 v,mat4 w){vec4 x=w*vec4(v,1.);return x.xyz/x.w;}void main(){vec4 v=d*vec4(n(a*b,c),1.);k=v;gl_Position=v;}","uniform mat4 g,h;uniform vec3 j,e,i;uniform float f,b;uniform sampler2D l,m;varying vec4 k;vec3 o(vec2 v){vec2 w=(v*4.)-2.;float x=dot(w,w);float y=sqrt(1.-(x/4.));return vec3(w*y,1.-(x/2.));}vec3 p(vec4 v){return o(v.xy);}float q(vec2 v){return v.x+(v.y*.00392156839);}vec3 r(vec3 v,mat4 w,mat4 x){vec3 y=x[0].xyz;vec3 z=x[1].xyz;vec3 A=x[2].xyz;vec3 B=w[0].xyz;float C=y.z;float D=B.z;float E=D/C;float F=v.z;float G=((1.-E)*F)+E;vec2 H=z.xy-A.xy;vec3 I=A+vec3(H*v.xy,.0);return I*G;}vec3 s(vec4 v,vec2 w,mat4 x,mat4 y){float z=q(v.zw);return r(vec3(w,z),x,y);}vec2 t(float v){float w=v*255.;float x=floor(w/16.);float y=w-(x*16.);return vec2(y/15.,x/15.);}float u(float v){return clamp(v,.0,1.);}void main(){vec2 v=((k.xy/k.w)*.5)+.5;vec4 w=texture2D(l,v);vec4 x=texture2D(m,v);vec3 y=p(x);vec3 z=s(x,v,g,h);vec3 A=j-z;float B=length(A);vec3 C=A/B;vec2 D=t(w.w);gl_FragColor=vec4(((((w.xyz*e)*f)*max(.0,dot(y,C)))+(i*(pow(max(.0,dot(reflect(normalize(z),y),C)),(D.x*D.x)*120.)*D.y)))*u(1.-(B/b)),1.);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "l",
            "m"
        }));
        // Keeps id 40's falloffs, 1-|xy| of E through k then l and max(0,n·-H), but has no step
        // comparison, so no third sampler.
        BundleRegistry.Register(42,GLProgram.Create("uniform mat4 b,c,d;attribute vec3 a;varying vec4 o;vec3 r(vec3 A,mat4 B){vec4 C=B*vec4(A,1.);return C.xyz/C.w;}void main(){vec4 A=d*vec4(r(r(a,b),c),1.);o=A;gl_Position=A;}","uniform mat4 g,h,k,l;uniform vec3 m,e,i,n;uniform float f,j;uniform sampler2D p,q;varying vec4 o;vec3 s(vec2 A){vec2 B=(A*4.)-2.;float C=dot(B,B);float D=sqrt(1.-(C/4.));return vec3(B*D,1.-(C/2.));}vec3 t(vec4 A){return s(A.xy);}float u(vec2 A){return A.x+(A.y*.00392156839);}vec3 v(vec3 A,mat4 B,mat4 C){vec3 D=C[0].xyz;vec3 E=C[1].xyz;vec3 F=C[2].xyz;vec3 G=B[0].xyz;float H=D.z;float I=G.z;float J=I/H;float K=A.z;float L=((1.-J)*K)+J;vec2 M=E.xy-F.xy;vec3 N=F+vec3(M*A.xy,.0);return N*L;}vec3 w(vec4 A,vec2 B,mat4 C,mat4 D){float E=u(A.zw);return v(vec3(B,E),C,D);}vec2 x(float A){float B=A*255.;float C=floor(B/16.);float D=B-(C*16.);return vec2(D/15.,C/15.);}float y(float A){return clamp(A,.0,1.);}vec3 z(vec3 A,mat4 B){vec4 C=B*vec4(A,1.);return C.xyz/C.w;}void main(){vec2 A=((o.xy/o.w)*.5)+.5;vec4 B=texture2D(p,A);vec4 C=texture2D(q,A);vec3 D=t(C);vec3 E=w(C,A,g,h);vec3 F=m-E;float G=length(F);vec3 H=F/G;vec2 I=x(B.w);gl_FragColor=vec4(((((B.xyz*e)*f)*max(.0,dot(D,H)))+(i*(pow(max(.0,dot(reflect(normalize(E),D),H)),(I.x*I.x)*120.)*I.y)))*((y(1.-(G/j))*(1.-length(z(z(E,k),l).xy)))*max(.0,dot(n,-H))),1.);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m",
            "n",
            "p",
            "q"
        }));
        // Rebuilds position and normal from l, reflects the normalized position about the normal,
        // and rotates by h with w=0, so translation is dropped. It then samples cube map k and
        // scales by e and the second field unpacked from j's alpha.
        BundleRegistry.Register(43,GLProgram.Create("uniform float b;uniform mat4 c,d;attribute vec3 a;varying vec4 i;vec3 m(vec3 t,mat4 u){vec4 v=u*vec4(t,1.);return v.xyz/v.w;}void main(){vec4 t=d*vec4(m(a*b,c),1.);i=t;gl_Position=t;}","uniform mat4 f,g,h;uniform vec3 e;uniform sampler2D j,l;uniform samplerCube k;varying vec4 i;vec2 n(float t){float u=t*255.;float v=floor(u/16.);float w=u-(v*16.);return vec2(w/15.,v/15.);}float o(vec2 t){return t.x+(t.y*.00392156839);}vec3 p(vec3 t,mat4 u,mat4 v){vec3 w=v[0].xyz;vec3 x=v[1].xyz;vec3 y=v[2].xyz;vec3 z=u[0].xyz;float A=w.z;float B=z.z;float C=B/A;float D=t.z;float E=((1.-C)*D)+C;vec2 F=x.xy-y.xy;vec3 G=y+vec3(F*t.xy,.0);return G*E;}vec3 q(vec4 t,vec2 u,mat4 v,mat4 w){float x=o(t.zw);return p(vec3(u,x),v,w);}vec3 r(vec2 t){vec2 u=(t*4.)-2.;float v=dot(u,u);float w=sqrt(1.-(v/4.));return vec3(u*w,1.-(v/2.));}vec3 s(vec4 t){return r(t.xy);}void main(){vec2 t=((i.xy/i.w)*.5)+.5;vec4 u=texture2D(l,t);gl_FragColor=vec4((e*n(texture2D(j,t).w).y)*textureCube(k,(h*vec4(reflect(normalize(q(u,t,f,g)),s(u)),0.)).xyz).xyz,1.);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "j",
            "k",
            "l"
        }));
        // Full-screen quad writing all-zero color.
        BundleRegistry.Register(44,GLProgram.Create("attribute vec2 a;void main(){gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","void main(){gl_FragColor=vec4(.0,.0,.0,.0);}",0,1,new string[]{
            "a"
        }));
        // Full-screen copy with alpha forced to 1.
        BundleRegistry.Register(45,GLProgram.Create("attribute vec2 a;varying vec2 b;void main(){b=a;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform sampler2D c;varying vec2 b;void main(){gl_FragColor=vec4(texture2D(c,b).xyz,1.);}",0,1,new string[]{
            "a",
            "c"
        }));
        // Averages four samples at a+b through a+e, with no center tap.
        BundleRegistry.Register(46,GLProgram.Create("uniform vec2 b,c,d,e;attribute vec2 a;varying vec2 f,g,h,i;void main(){f=a+b;g=a+c;h=a+d;i=a+e;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform sampler2D j;varying vec2 f,g,h,i;void main(){gl_FragColor=((((vec4(.0)+texture2D(j,f))+texture2D(j,g))+texture2D(j,h))+texture2D(j,i))/4.;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "j"
        }));
        // Full-screen copy of rgb, with alpha taken from b.
        BundleRegistry.Register(47,GLProgram.Create("attribute vec2 a;varying vec2 c;void main(){c=a;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform float b;uniform sampler2D d;varying vec2 c;void main(){gl_FragColor=vec4(texture2D(d,c).xyz,b);}",0,1,new string[]{
            "a",
            "b",
            "d"
        }));
        // Plain full-screen copy; b equals a just as in ids 19 and 35.
        BundleRegistry.Register(48,GLProgram.Create("attribute vec2 a;varying vec2 b;void main(){b=a;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform sampler2D c;varying vec2 b;void main(){gl_FragColor=texture2D(c,b);}",0,1,new string[]{
            "a",
            "c"
        }));
        // Five taps at 0, ±b and ±2b. Rgb blends from the center toward the five-tap mean by
        // center alpha k, and alpha stays k. k=0 keeps the center, and k=1 gives the mean.
        BundleRegistry.Register(49,GLProgram.Create("attribute vec2 a;varying vec2 c;void main(){c=a;gl_Position=vec4(vec3((a.xy*vec2(2.,2.))+vec3(-1.,-1.,.0).xy,.0),1.);}","uniform vec2 b;uniform sampler2D d;varying vec2 c;vec4 e(){vec4 f=texture2D(d,c+(b*2.));vec4 g=texture2D(d,c+b);vec4 h=texture2D(d,c);vec4 i=texture2D(d,c-b);vec4 j=texture2D(d,c-(b*2.));float k=h.w;vec3 l=h.xyz;vec3 m=(((f.xyz+g.xyz)+l)+i.xyz)+j.xyz;return vec4(mix(l,m*.2,k),k);}void main(){gl_FragColor=e();}",0,1,new string[]{
            "a",
            "b",
            "d"
        }));
        // Position is c.xyz+a*b, transformed by d, in flat color e.
        BundleRegistry.Register(50,GLProgram.Create("uniform vec4 c;uniform float b;uniform mat4 d;attribute vec3 a;void main(){gl_Position=d*vec4((c+vec4(a*b,.0)).xyz,1.);}","uniform vec4 e;void main(){gl_FragColor=e;}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e"
        }));
        // Same placement as id 50. (-z-e)/f, taken before d is applied, is split across blue and
        // alpha as in id 10.
        BundleRegistry.Register(51,GLProgram.Create("uniform vec4 c;uniform float b,e,f;uniform mat4 d;attribute vec3 a;varying float g;void main(){vec3 j=(c+vec4(a*b,.0)).xyz;g=(-j.z-e)/f;gl_Position=d*vec4(j,1.);}","varying float g;float h(float j){return j-floor(j);}vec2 i(float j){vec2 k=vec2(1.,255.)*j;k=vec2(h(k.x),h(k.y));k=k-vec2(k.y*.00392156839,.0);return k;}void main(){gl_FragColor=vec4(.0,.0,i(g));}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f"
        }));
        // Same placement as id 50, writing zero color.
        BundleRegistry.Register(52,GLProgram.Create("uniform vec4 c;uniform float b;uniform mat4 d;attribute vec3 a;void main(){gl_Position=d*vec4((c+vec4(a*b,.0)).xyz,1.);}","void main(){gl_FragColor=vec4(.0);}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d"
        }));
        // Same placement as id 50 plus coordinate b. Output is color f with alpha from the
        // texture's red channel.
        BundleRegistry.Register(53,GLProgram.Create("uniform vec4 d;uniform float c;uniform mat4 e;attribute vec3 a;attribute vec2 b;varying vec2 g;void main(){g=b;gl_Position=e*vec4((d+vec4(a*c,.0)).xyz,1.);}","uniform vec3 f;uniform sampler2D h;varying vec2 g;void main(){gl_FragColor=vec4(f,texture2D(h,g).x);}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "h"
        }));
        // a is used directly as clip xy, with no *2-1 step, so it must already lie in -1..1. z=1
        // and w=1, and the color is b.
        BundleRegistry.Register(54,GLProgram.Create("attribute vec2 a;void main(){gl_Position=vec4(a,1.,1.);}","uniform vec4 b;void main(){gl_FragColor=b;}",0,1,new string[]{
            "a",
            "b"
        }));
        // Transformed geometry in uniform color c; same as id 22 with b and c swapped.
        BundleRegistry.Register(55,GLProgram.Create("uniform mat4 b;attribute vec3 a;void main(){gl_Position=b*vec4(a,1.);}","uniform vec4 c;void main(){gl_FragColor=c;}",0,1,new string[]{
            "a",
            "b",
            "c"
        }));
        // The normal i comes from h's 3x3 and is stored by k(): for (0,0,1), sqrt(8*1+8)=4, so
        // xy/4+0.5 gives (0.5,0.5). The depth value goes through m() as in id 10.
        BundleRegistry.Register(56,GLProgram.Create("uniform mat4 f,g,h;uniform float d,e;attribute vec3 a,b;varying vec3 i;varying float j;void main(){i=mat3(h[0].xyz,h[1].xyz,h[2].xyz)*b;j=(-(g*vec4(a,1.)).xyz.z-d)/e;gl_Position=f*vec4(a,1.);}","uniform mat3 c;varying vec3 i;varying float j;vec2 k(vec3 o){float p=sqrt((8.*o.z)+8.);return (o.xy/p)+.5;}float l(float o){return o-floor(o);}vec2 m(float o){vec2 p=vec2(1.,255.)*o;p=vec2(l(p.x),l(p.y));p=p-vec2(p.y*.00392156839,.0);return p;}vec4 n(vec3 o,float p){return vec4(k(o),m(p));}void main(){gl_FragColor=n(normalize(c*normalize(i)),j);}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h"
        }));
        // Depth-split output like id 15, without a texture or alpha test.
        BundleRegistry.Register(57,GLProgram.Create("uniform mat4 d,e;uniform float b,c;attribute vec3 a;varying float f;void main(){f=(-(e*vec4(a,1.)).xyz.z-b)/c;gl_Position=d*vec4(a,1.);}","varying float f;float g(float i){return i-floor(i);}vec2 h(float i){vec2 j=vec2(1.,255.)*i;j=vec2(g(j.x),g(j.y));j=j-vec2(j.y*.00392156839,.0);return j;}void main(){gl_FragColor=vec4(.0,.0,h(f));}",0,1,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e"
        }));
        // Transformed geometry writing zero color.
        BundleRegistry.Register(58,GLProgram.Create("uniform mat4 b;attribute vec3 a;void main(){gl_Position=b*vec4(a,1.);}","void main(){gl_FragColor=vec4(.0);}",0,1,new string[]{
            "a",
            "b"
        }));
        // h() returns the identity, so g is the untransformed position. A white base gets 0.5
        // ambient, max(0,N·L) diffuse and specular exponent 22 from reflect(g-c,N), with the light
        // direction fixed at normalize(100,0,100).
        BundleRegistry.Register(59,GLProgram.Create("uniform mat4 d,e;attribute vec3 a,b;varying vec3 f,g;mat4 h(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){f=mat3(e[0].xyz,e[1].xyz,e[2].xyz)*b;g=(h()*vec4(a,1.)).xyz;gl_Position=d*vec4(a,1.);}","uniform vec3 c;varying vec3 f,g;void main(){vec3 i=normalize(f);vec3 j=normalize(vec3(100.,.0,100.));gl_FragColor=vec4(((vec3(1.,1.,1.)*vec3(.5))+((vec3(1.,1.,1.)*max(.0,dot(normalize(i),j)))*vec3(1.)))+((vec3(1.)*pow(max(.0,dot(normalize(reflect(g-c,i)),j)),22.))*vec3(1.)),1.);}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e"
        }));
        // a.xyz*c passes through d. Then b*a.w*e is added after d, then f is applied, so b acts in
        // the space after d, scaled by a.w and e. Flat color g.
        BundleRegistry.Register(60,GLProgram.Create("uniform float c,e;uniform mat4 d,f;attribute vec4 a;attribute vec3 b;mat4 h(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){gl_Position=f*vec4(((d*vec4((h()*vec4((vec3(.0)+vec3(a.x*c,a.y*c,a.z*c)).xyz,1.)).xyz,1.))+vec4((b*a.w)*e,.0)).xyz,1.);}","uniform vec4 g;void main(){gl_FragColor=g;}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g"
        }));
        // Id 60's placement with normal c turned by k's 3x3. Writes the normal and depth split
        // like id 56, with depth taken from s after e and before g.
        BundleRegistry.Register(61,GLProgram.Create("uniform float d,f,i,j;uniform mat4 e,g,k;attribute vec4 a;attribute vec3 b,c;varying vec3 l;varying float m;mat4 n(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){vec3 s=((e*vec4((n()*vec4((vec3(.0)+vec3(a.x*d,a.y*d,a.z*d)).xyz,1.)).xyz,1.))+vec4((b*a.w)*f,.0)).xyz;l=mat3(k[0].xyz,k[1].xyz,k[2].xyz)*c;m=(-s.z-i)/j;gl_Position=g*vec4(s,1.);}","uniform mat3 h;varying vec3 l;varying float m;vec2 o(vec3 s){float t=sqrt((8.*s.z)+8.);return (s.xy/t)+.5;}float p(float s){return s-floor(s);}vec2 q(float s){vec2 t=vec2(1.,255.)*s;t=vec2(p(t.x),p(t.y));t=t-vec2(t.y*.00392156839,.0);return t;}vec4 r(vec3 s,float t){return vec4(o(s),q(t));}void main(){gl_FragColor=r(normalize(h*normalize(l)),m);}",0,3,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k"
        }));
        // Id 60's placement, writing only the depth split.
        BundleRegistry.Register(62,GLProgram.Create("uniform float c,e,g,h;uniform mat4 d,f;attribute vec4 a;attribute vec3 b;varying float i;mat4 j(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){vec3 m=((d*vec4((j()*vec4((vec3(.0)+vec3(a.x*c,a.y*c,a.z*c)).xyz,1.)).xyz,1.))+vec4((b*a.w)*e,.0)).xyz;i=(-m.z-g)/h;gl_Position=f*vec4(m,1.);}","varying float i;float k(float m){return m-floor(m);}vec2 l(float m){vec2 n=vec2(1.,255.)*m;n=vec2(k(n.x),k(n.y));n=n-vec2(n.y*.00392156839,.0);return n;}void main(){gl_FragColor=vec4(.0,.0,l(i));}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h"
        }));
        // Id 60's placement, writing zero color.
        BundleRegistry.Register(63,GLProgram.Create("uniform float c,e;uniform mat4 d,f;attribute vec4 a;attribute vec3 b;mat4 g(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){gl_Position=f*vec4(((d*vec4((g()*vec4((vec3(.0)+vec3(a.x*c,a.y*c,a.z*c)).xyz,1.)).xyz,1.))+vec4((b*a.w)*e,.0)).xyz,1.);}","void main(){gl_FragColor=vec4(.0);}",0,2,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f"
        }));
        // Id 60's placement; c.rgb becomes color and texture red, read at d, becomes alpha.
        BundleRegistry.Register(64,GLProgram.Create("uniform float e,g;uniform mat4 f,h;attribute vec4 a,c;attribute vec3 b;attribute vec2 d;varying vec2 i;varying vec3 j;mat4 l(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){i=d;j=c.xyz;gl_Position=h*vec4(((f*vec4((l()*vec4((vec3(.0)+vec3(a.x*e,a.y*e,a.z*e)).xyz,1.)).xyz,1.))+vec4((b*a.w)*g,.0)).xyz,1.);}","uniform sampler2D k;varying vec2 i;varying vec3 j;void main(){gl_FragColor=vec4(j,texture2D(k,i).x);}",0,4,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "k"
        }));
        // t is the distance from h to p, taken before e is applied. Attenuation is
        // u=1/(i+j*t+k*t²). Color is c.rgb*0.5+c.rgb*l*u, with alpha 1. Example i=1, j=0, k=1, t=1
        // gives u=0.5.
        BundleRegistry.Register(65,GLProgram.Create("uniform float d,f,i,j,k;uniform mat4 e,g;uniform vec3 h,l;attribute vec4 a,c;attribute vec3 b;varying vec4 m;mat4 n(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}vec4 o(vec4 p,vec3 q){vec3 r=vec3(p.x,p.y,p.z);float s=1.;float t=length(h-q);float u=1./((i+(j*t))+((k*t)*t));return vec4((r*.5)+((r*l)*u),s);}void main(){vec3 p=(n()*vec4((vec3(.0)+vec3(a.x*d,a.y*d,a.z*d)).xyz,1.)).xyz;m=o(c,p);gl_Position=g*vec4(((e*vec4(p,1.))+vec4((b*a.w)*f,.0)).xyz,1.);}","varying vec4 m;void main(){gl_FragColor=m;}",0,3,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l"
        }));
        // Optional texture with alpha test at 0.4 (flag c). Rgb comes from the texture, and alpha
        // is replaced by d.
        BundleRegistry.Register(66,GLProgram.Create("uniform mat4 e;attribute vec3 a;attribute vec2 b;varying vec2 f;void main(){f=b;gl_Position=e*vec4(a,1.);}","uniform float d;uniform sampler2D g;varying vec2 f;void main(){vec4 h=c?texture2D(g,f):vec4(1.);if (h.w<.4) discard;gl_FragColor=vec4(vec3(1.)*h.xyz,d);}",1,2,new string[]{
            "c",
            "a",
            "b",
            "d",
            "e",
            "g"
        }));
        // Normal and depth split like id 56, with the optional alpha test gated by d and no normal
        // map.
        BundleRegistry.Register(67,GLProgram.Create("uniform mat4 h,i,j;uniform float f,g;attribute vec3 a,c;attribute vec2 b;varying vec2 k;varying vec3 l;varying float m;void main(){k=b;l=mat3(j[0].xyz,j[1].xyz,j[2].xyz)*c;m=(-(i*vec4(a,1.)).xyz.z-f)/g;gl_Position=h*vec4(a,1.);}","uniform mat3 e;uniform sampler2D n;varying vec2 k;varying vec3 l;varying float m;vec2 o(vec3 s){float t=sqrt((8.*s.z)+8.);return (s.xy/t)+.5;}float p(float s){return s-floor(s);}vec2 q(float s){vec2 t=vec2(1.,255.)*s;t=vec2(p(t.x),p(t.y));t=t-vec2(t.y*.00392156839,.0);return t;}vec4 r(vec3 s,float t){return vec4(o(s),q(t));}void main(){if ((d?texture2D(n,k):vec4(1.)).w<.4) discard;gl_FragColor=r(normalize(e*normalize(l)),m);}",1,3,new string[]{
            "d",
            "a",
            "b",
            "c",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "n"
        }));
        // Fixed-light shading as in id 59, with an optional diffuse texture gated by d.
        BundleRegistry.Register(68,GLProgram.Create("uniform mat4 f,g,h;attribute vec3 a,c;attribute vec2 b;varying vec2 i;varying vec3 j,k;void main(){i=b;j=mat3(h[0].xyz,h[1].xyz,h[2].xyz)*c;k=(g*vec4(a,1.)).xyz;gl_Position=f*vec4(a,1.);}","uniform vec3 e;uniform sampler2D l;varying vec2 i;varying vec3 j,k;void main(){vec3 m=vec3(1.)*(d?texture2D(l,i):vec4(1.)).xyz;vec3 n=normalize(j);vec3 o=normalize(vec3(100.,.0,100.));gl_FragColor=vec4(((m*vec3(.5))+((m*max(.0,dot(normalize(n),o)))*vec3(1.)))+((vec3(1.)*pow(max(.0,dot(normalize(reflect(k-e,n)),o)),22.))*vec3(1.)),1.);}",1,3,new string[]{
            "d",
            "a",
            "b",
            "c",
            "e",
            "f",
            "g",
            "h",
            "l"
        }));
        // r(b) offsets a.y: u=mod(f+b.w*(g+h),g+h), returning 0 while u<h and (u-h)*i otherwise.
        // Example g=2, h=1, i=0.5, b.w=0: f=4 gives u=1 and offset 0; f=5 gives u=2 and offset
        // 0.5. b.rgb is the diffuse color, and half of it is added as ambient.
        BundleRegistry.Register(69,GLProgram.Create("uniform float f,g,h,i,e;uniform mat4 j,k,m;attribute vec4 a,b;attribute vec3 c,d;varying vec3 n,o,p,q;float r(vec4 t){float u=mod(f+(t.w*(g+h)),g+h);if(u<h){return .0;}return (mod(u,g+h)-h)*i;}mat4 s(){return mat4(1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.,.0,.0,.0,.0,1.);}void main(){vec3 t=(s()*vec4((vec3(.0)+vec3(a.x*e,(a.y+r(b))*e,a.z*e)).xyz,1.)).xyz;n=mat3(m[0].xyz,m[1].xyz,m[2].xyz)*d;o=vec3(b.x,b.y,b.z);p=t;q=vec3(b.x,b.y,b.z)*vec3(.5);gl_Position=k*vec4(((j*vec4(t,1.))+vec4(c*a.w,.0)).xyz,1.);}","uniform vec3 l;varying vec3 n,o,p,q;void main(){vec3 t=normalize(n);vec3 u=normalize(vec3(100.,.0,100.));gl_FragColor=vec4((q+((o*max(.0,dot(normalize(t),u)))*vec3(1.)))+((vec3(1.)*pow(max(.0,dot(normalize(reflect(p-l,t)),u)),22.))*vec3(1.)),1.);}",0,4,new string[]{
            "a",
            "b",
            "c",
            "d",
            "e",
            "f",
            "g",
            "h",
            "i",
            "j",
            "k",
            "l",
            "m"
        }));
        // Built only after all 70 slots are filled, so anything its constructor looks up in
        // `BundleRegistry` by id is already there.
        new Scene1_App();
    }
}
